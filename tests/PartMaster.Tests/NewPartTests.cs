/*
 * Drives the New Part form (frmPartMaster) and its dialogs through their own controls and
 * handlers, then checks what the grid shows, the messages the Ui scope collects, and the rows and
 * mail files left behind. Each test first makes a fresh login with NewUser, opens the form inside
 * a Ui scope and picks a genealogy node with Choose. It then fills properties with Type,
 * TypeNumber and Lookup, and runs link and button handlers by name with Run. Dialogs opened on the
 * way are answered by the function in oUi.Answer, built from Answers and On, so it must be set
 * before the step that shows them. Values are read back with Shown from the grid and with Value
 * from the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Shared;
using Xunit;

namespace PartMaster.Tests
{
    /// <summary>The jobs of New Part (frmPartMaster) and its dialogs, each as a user of its own.</summary>
    public class NewPartTests
    {
        /// <summary>A user of its own (views, mail settings and personal layouts are per user) with the given rights on the part tree.</summary>
        private static Tools NewUser(int riCreate = 1, string rsNodes = "8, 9, 10")
        {
            // The admin session only writes the user and rights rows; the form later runs under
            // the session returned at the end.
            Tools oAdmin = Session.SignIn();
            // "np" plus the first 10 hex digits of a GUID gives a 12-character login such as
            // "np3f9a0c1b2d", so views, personal layouts and mail of one test never meet those of
            // another.
            string sLogin = "np" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // The first insert makes the user, with a mail address login@localhost that the mail
            // checks later search for. The second adds one rights row per key in rsNodes, pasted
            // into the IN list as it stands, so it must be a comma-separated list of keys. Read is
            // always 1; create, edit and approve all take riCreate. Nodes left out of the list get
            // no row at all.
            Session.Execute(oAdmin, "INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, EXT_MAIL_ID, IS_ACTIVE) VALUES ('" + sLogin + "', 'Tester " + sLogin + "', '" + sLogin + "@localhost', 1)",
                "INSERT INTO SEC_GENEALOGY_USER (GENO_KEY, LOGIN_NAME, CAN_READ, CAN_CREATE, CAN_EDIT, CAN_APPROVE) SELECT GENO_KEY, '" + sLogin + "', 1, "
                + riCreate + ", " + riCreate + ", " + riCreate + " FROM GENEALOGY WHERE GENO_KEY IN (" + rsNodes + ")");
            return Session.SignIn(sLogin);
        }

        /// <summary>
        /// Runs a query that must give exactly one value and returns it as text. Callers therefore
        /// compare strings such as "0" or values joined with || in SQL.
        /// </summary>
        private static string Value(Tools roTools, string rsSql)
        {
            string sValue = string.Empty, sErr = string.Empty;
            // The assert needs a return code of 1 from GetSingleValue and shows sErr as the
            // failure text, so a query that finds no row fails the test here.
            Assert.True(roTools.GetSingleValue(rsSql, ref sValue, ref sErr) == 1, sErr);
            return sValue;
        }

        /// <summary>
        /// Gives a part number no earlier run can have taken.
        /// </summary>
        private static string UniqueNo(string rsPrefix)
        {
            // The prefix, a dash and 8 upper-case hex digits, e.g. "NPS" gives "NPS-1A2B3C4D".
            return rsPrefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
        }

        /// <summary>Opens New Part as the shell does and lets it load.</summary>
        private static frmPartMaster Open(Tools roTools)
        {
            // The constructor takes the session by ref. Show and then Pump let the form's load
            // handlers run before any test reads its controls.
            var oForm = new frmPartMaster(ref roTools);
            oForm.Show();
            Ui.Pump();
            return oForm;
        }

        /// <summary>Clicks a node of the genealogy tree.</summary>
        private static void Choose(frmPartMaster roForm, int riGenoKey)
        {
            // The tree is found through the form's field xtlGenealogy, and the node through its
            // GENO_KEY value.
            var oTree = Ui.Field<DevExpress.XtraTreeList.TreeList>(roForm, "xtlGenealogy");
            oTree.SetFocusedNode(oTree.FindNodeByFieldValue("GENO_KEY", riGenoKey));
            // Pumping lets the form react to the focus change before the test reads the property
            // grid.
            Ui.Pump();
        }

        /// <summary>Opens the editor of a property's value cell, as a click on it does.</summary>
        private static GridView Edit(frmPartMaster roForm, string rsField)
        {
            // The grid and column used are the form's property grid and its default value column.
            return Edit(Ui.Field<GridView>(roForm, "gvPartproperties"), Ui.Field<DevExpress.XtraGrid.Columns.GridColumn>(roForm, "gcDefaultValue"), rsField);
        }

        /// <summary>Opens the editor of the cell in the column on the row of the field.</summary>
        private static GridView Edit(GridView roView, DevExpress.XtraGrid.Columns.GridColumn roColumn, string rsField)
        {
            // Groups are expanded first so that rows inside collapsed groups can be found and
            // focused.
            roView.ExpandAllGroups();
            Ui.Pump(50);
            // Group rows give no data row and are skipped. When several rows carry the field,
            // focus is set on each in turn, so the last one wins.
            for (int iRow = 0; iRow < roView.RowCount; iRow++)
                if (roView.GetDataRow(iRow) != null && roView.GetDataRow(iRow)["FIELD_NAME"].ToString() == rsField) roView.FocusedRowHandle = iRow;
            roView.FocusedColumn = roColumn;
            // HandleKey is non-public and is called with F2, as the keyboard would, to open the
            // cell's editor.
            typeof(GridView).GetMethod("HandleKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(roView, new object[] { Keys.F2 });
            Ui.Pump(100);
            // A cell that opens no editor fails here rather than at a later step.
            Assert.NotNull(roView.ActiveEditor);
            return roView;
        }

        /// <summary>Types a number into an opened spin editor and leaves it: the box takes the text, the grid the value.</summary>
        private static void TypeNumber(GridView roView, string rsText)
        {
            // The editor must hold exactly one UpDownBase child; Single throws if it holds none or
            // more than one.
            UpDownBase oSpin = roView.ActiveEditor.Controls.OfType<UpDownBase>().Single();
            oSpin.Text = rsText;
            // ValidateEditText, non-public, makes the spin box parse its text into its value, as
            // leaving the box does. PostEditor then writes that value into the grid row, e.g.
            // "12.5" becomes the value 12.5.
            typeof(UpDownBase).GetMethod("ValidateEditText", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oSpin, null);
            roView.PostEditor();
        }

        /// <summary>Clicks the group row of the property grid that holds the field, which expands it.</summary>
        private static void Expand(frmPartMaster roForm, string rsField)
        {
            // Used for fields whose group must be clicked open, as ROHS is before its value is
            // typed.
            var oView = Ui.Field<GridView>(roForm, "gvPartproperties");
            // The field's group description is taken from the grid's data table, the same source
            // Shown reads.
            object oGroup = Ui.Rows(Ui.Field<object>(roForm, "gcPartProperties")).Select("FIELD_NAME = '" + rsField + "'")[0]["GROUP_DESCRIPTION"];
            // Group rows have handles -1, -2 and so on; the loop walks down until a handle is no
            // longer a group row. Each group whose data rows carry that description is focused and
            // expanded.
            for (int iGroup = -1; oView.IsGroupRow(iGroup); iGroup--)
                if (oView.GetDataRow(oView.GetDataRowHandleByGroupRowHandle(iGroup))["GROUP_DESCRIPTION"].Equals(oGroup))
                {
                    oView.FocusedRowHandle = iGroup;
                    oView.SetRowExpanded(iGroup, true);
                }
            Ui.Pump();
        }

        /// <summary>Types a value into a property.</summary>
        private static void Type(frmPartMaster roForm, string rsField, string rsValue)
        {
            // Unlike TypeNumber, the value is set straight on the editor and posted, with no
            // parsing by the control.
            GridView oView = Edit(roForm, rsField);
            oView.ActiveEditor.EditValue = rsValue;
            oView.PostEditor();
        }

        /// <summary>Clicks the button of a property's value cell (generate the number, the search dialogs).</summary>
        private static void Lookup(frmPartMaster roForm, string rsField)
        {
            // Edit runs first so that the field's row is focused when the button handler runs with
            // a null sender and null arguments.
            Edit(roForm, rsField);
            Run(roForm, "rpiButtonEdit_ButtonClick");
        }

        /// <summary>The value the property grid shows.</summary>
        private static string Shown(frmPartMaster roForm, string rsField)
        {
            // The values are read from the grid's bound data, not from the view, so collapsed
            // groups don't hide them.
            DataRow[] aRows = Ui.Rows(Ui.Field<object>(roForm, "gcPartProperties")).Select("FIELD_NAME = '" + rsField + "'");
            // A field absent from the table gives null, as after a personal view hides it. A field
            // present but empty gives an empty string; the personal view test relies on telling
            // the two apart.
            return aRows.Length == 0 ? null : aRows[0]["DEFAULT_VALUE"].ToString();
        }

        /// <summary>Runs a handler of a form as its control would.</summary>
        private static void Run(Form roForm, string rsHandler)
        {
            // Handlers are looked up by name among non-public instance methods and always get null
            // for both sender and arguments. A wrong name gives a null method, and the Invoke call
            // then throws.
            MethodInfo oMethod = roForm.GetType().GetMethod(rsHandler, BindingFlags.Instance | BindingFlags.NonPublic);
            oMethod.Invoke(roForm, new object[] { null, null });
            // Pumping lets any dialogs or messages the handler raised be dealt with before the
            // test goes on.
            Ui.Pump();
        }

        /// <summary>
        /// Searches depth first through all nested controls for a button whose text, with the
        /// mnemonic &amp; removed, matches, e.g. "&amp;Save" matches "Save". Returns the first one
        /// found, or null.
        /// </summary>
        private static Button Button(Control roParent, string rsText)
        {
            foreach (Control oControl in roParent.Controls)
            {
                if (oControl is Button && oControl.Text.Replace("&", "") == rsText) return (Button)oControl;
                Button oFound = Button(oControl, rsText);
                if (oFound != null) return oFound;
            }
            return null;
        }

        /// <summary>Picks the row a search dialog finds for the text.</summary>
        private static void Pick(Form roDialog, string rsText)
        {
            // The list is found among the dialog's direct children by its type name alone. First
            // throws if there is none.
            Control oList = roDialog.Controls.Cast<Control>().First(c => c.GetType().Name == "PickListControl");
            // SetFilterText is called by reflection with the text; after a pump the list's own OK
            // button is clicked, taking the row the filter left.
            oList.GetType().GetMethod("SetFilterText").Invoke(oList, new object[] { rsText });
            Ui.Pump(50);
            Button(oList, "OK").PerformClick();
        }

        /// <summary>Runs the steps inside a dialog once it is shown (it may open dialogs of its own).</summary>
        private static DialogResult? Later(Form roDialog, Action roSteps)
        {
            // BeginInvoke queues the steps on the dialog's message loop, so they run once the
            // dialog is shown and may in turn open and answer dialogs of their own. The null
            // returned leaves the dialog's outcome to the buttons the steps click.
            roDialog.BeginInvoke(roSteps);
            return null;
        }

        /// <summary>Answers each dialog once by its type.</summary>
        private static Func<Form, DialogResult?> Answers(params KeyValuePair<Type, Func<Form, DialogResult?>>[] raAnswers)
        {
            // oDone belongs to one Answers call and is captured by the returned function, so each
            // dialog instance is answered at most once. Entries are tried in the order given and
            // the first type match wins; a later On<Form> therefore catches only dialogs no
            // earlier entry matched. A dialog seen again, or of no listed type, gets null.
            var oDone = new HashSet<Form>();
            return f =>
            {
                foreach (var oAnswer in raAnswers)
                    if (oAnswer.Key.IsInstanceOfType(f) && oDone.Add(f)) return oAnswer.Value(f);
                return null;
            };
        }

        /// <summary>
        /// Pairs a dialog type with its answer for Answers.
        /// </summary>
        private static KeyValuePair<Type, Func<Form, DialogResult?>> On<T>(Func<Form, DialogResult?> roAnswer)
        {
            return On(typeof(T), roAnswer);
        }

        /// <summary>
        /// This overload takes the type as a value, for dialogs reachable only by reflection, as
        /// the workflow dialog in the workflow test is.
        /// </summary>
        private static KeyValuePair<Type, Func<Form, DialogResult?>> On(Type roType, Func<Form, DialogResult?> roAnswer)
        {
            return new KeyValuePair<Type, Func<Form, DialogResult?>>(roType, roAnswer);
        }

        /// <summary>The creation mail is sent to those listed, the part's details are not opened.</summary>
        private static Func<Form, DialogResult?> MailAndNoDetails()
        {
            // The user picker is answered by clicking Send and giving OK. The question after
            // saving is answered by clicking No.
            return Answers(On<Utilities.frmSelectUsers>(f => { Button(f, "Send").PerformClick(); return DialogResult.OK; }),
                On<frmAdditionalOperations>(f => { Ui.Field<Button>(f, "btnNo").PerformClick(); return DialogResult.No; }));
        }

        [Fact]
        public void FilterNarrowsTheGenealogyAndLoadsTheNodeFound()
        {
            // The new user may read nodes 8, 9 and 10; filtering by "ELEC" must leave only 8 and
            // 10.
            Tools oTools = NewUser();
            using (var oUi = new Ui())
            {
                frmPartMaster oForm = Open(oTools);
                var oFilter = Ui.Field<ComboBox>(oForm, "cmbFilterGenealogy");
                oFilter.Text = "ELEC";
                // Setting Text raises no TextUpdate, so the handler is run by hand.
                Run(oForm, "cmbFilterGenealogy_TextUpdate");
                DataTable oTree = Ui.Rows(Ui.Field<object>(oForm, "xtlGenealogy"));
                // The keys are sorted before joining, so the row order of the tree's table doesn't
                // matter.
                Assert.Equal("8,10", string.Join(",", oTree.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["GENO_KEY"])).OrderBy(i => i)));
                // The node the filter found is loaded, and its path appears as the GENO_KEY
                // property.
                Assert.Equal("PARTS/ELEC", Shown(oForm, "GENO_KEY"));
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
        }

        [Fact]
        public void TreeHoldsOnlyTheNodesTheUserMayRead()
        {
            // Rights rows exist only for nodes 8 and 9, so node 10 must be missing from the tree.
            Tools oTools = NewUser(1, "8, 9");
            using (new Ui())
            {
                frmPartMaster oForm = Open(oTools);
                DataTable oTree = Ui.Rows(Ui.Field<object>(oForm, "xtlGenealogy"));
                Assert.Equal("8,9", string.Join(",", oTree.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["GENO_KEY"])).OrderBy(i => i)));
                oForm.Close();
            }
        }

        [Fact]
        public void PersonalisedViewHidesAFieldAndTheBasicViewShowsItAgain()
        {
            Tools oTools = NewUser();
            using (var oUi = new Ui())
            {
                // The field list dialog unticks SHOW for Long Description and saves. Later is
                // needed because the dialog's grid is filled only once it is shown.
                oUi.Answer = Answers(On<LevelManager.frmObjectProperties>(f => Later(f, () =>
                {
                    DataGridView oFields = f.Controls.OfType<DataGridView>().First();
                    oFields.Rows.Cast<DataGridViewRow>().First(r => r.Cells["FIELD_DESCRIPTION"].Value.ToString() == "Long Description").Cells["SHOW"].Value = false;
                    Button(f, "Save").PerformClick();
                })));
                frmPartMaster oForm = Open(oTools);
                Choose(oForm, 10);
                Run(oForm, "nbiPersonilizeView_LinkClicked");
                // A field hidden by the personal view leaves the grid's table, so Shown gives null
                // rather than an empty string.
                Assert.Null(Shown(oForm, "PART_LONG_DESC"));
                var oViews = Ui.Field<Control>(oForm, "navViewOptions").Controls.OfType<DevExpress.XtraEditors.CheckEdit>().ToList();
                // The personal view's option is the one whose Properties.Name ends with
                // "[PERSONAL_VIEW]", and after personalising it is the checked one. The option
                // named "1" is then checked to switch views.
                Assert.True(oViews.Single(c => c.Properties.Name.EndsWith("[PERSONAL_VIEW]")).Checked);
                oViews.Single(c => c.Properties.Name == "1").Checked = true;
                Ui.Pump();
                // Back in that view the field is present again, with an empty value.
                Assert.Equal(string.Empty, Shown(oForm, "PART_LONG_DESC"));
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
            // After the form has closed, the personal layout of this login keeps DISPLAY 0 for the
            // hidden field on node 10.
            Assert.Equal("0", Value(oTools, "SELECT DISPLAY FROM OBJECT_GENO_FIELDS_PERSONALIZE WHERE GENO_KEY = 10 AND FIELD_NAME = 'PART_LONG_DESC' AND LOGIN_NAME = '" + oTools.LoginName + "'"));
        }

        [Fact]
        public void NumberComesFromTheGenealogyAndSearchDialogsFillTheValues()
        {
            Tools oTools = NewUser();
            using (var oUi = new Ui())
            {
                // The part type search picks ASM; every frmSerach dialog opened in this test picks
                // KG.
                oUi.Answer = Answers(On<Search.frmSearchPartType>(f => Later(f, () => Pick(f, "ASM"))),
                    On<Search.frmSerach>(f => Later(f, () => Pick(f, "KG"))));
                frmPartMaster oForm = Open(oTools);
                // Node 9 is chosen before the number is generated, since the number follows the
                // node; the assert below expects "PARTS-MECH-".
                Choose(oForm, 9);
                Lookup(oForm, "PART_NO");
                Lookup(oForm, "PART_TYPE_CODE");
                Lookup(oForm, "UOM");
                Assert.StartsWith("PARTS-MECH-", Shown(oForm, "PART_NO"));
                Assert.Equal("ASM", Shown(oForm, "PART_TYPE_CODE"));
                // Picking type ASM also sets IS_ASSEMBLY to "Yes".
                Assert.Equal("Yes", Shown(oForm, "IS_ASSEMBLY"));
                Assert.Equal("Kilogram", Shown(oForm, "UOM"));
                // Merely generating the number registers it in GENERATED_NUMBERS with STATUS 0;
                // the save test shows it turning 1 once a part is saved.
                Assert.Equal("0", Value(oTools, "SELECT STATUS FROM GENERATED_NUMBERS WHERE NUMBER_VALUE = '" + Shown(oForm, "PART_NO") + "'"));
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
        }

        [Fact]
        public void RootHasNoPartGroupSoItsNumberComesFromThePlainTemplate()
        {
            Tools oTools = NewUser();
            using (new Ui())
            {
                // No node is chosen, so the number comes from the node the form opens on, and
                // starts with "PRT-".
                frmPartMaster oForm = Open(oTools);
                Lookup(oForm, "PART_NO");
                Assert.StartsWith("PRT-", Shown(oForm, "PART_NO"));
                oForm.Close();
            }
        }

        [Fact]
        public void ShapeDialogGivesThePartItsShapeDimensionsAndConversions()
        {
            Tools oTools = NewUser();
            string sNo = UniqueNo("NPS"), sCopy = UniqueNo("NPS");
            string sMailFolder = MailServer.MailDrop.Folder();
            DateTime dStart = DateTime.Now.AddSeconds(-1);
            // A shape with a dimension and no conversion types.
            string sPlain = UniqueNo("SQ");
            // This shape has only one dimension and no conversion types, unlike ROD, whose
            // conversion is checked at the end.
            Session.Execute(oTools, "INSERT INTO SHAPE_MASTER (SHAPE_CODE, SHAPE_DESC, DIMENSION1, UOM_CODE) VALUES ('" + sPlain + "', 'Square', 'Side', 'MM')");
            // Each search dialog takes the next code in the queue: the first shape dialog browses
            // twice (ROD, then the plain shape); the second browses once (ROD); the two shape cell
            // lookups take ROD and the plain shape; the third shape dialog takes ROD. That is six
            // picks, so any change to the steps must keep this order.
            var oPicks = new Queue<string>(new[] { "ROD", sPlain, "ROD", "ROD", sPlain, "ROD" });
            // Counts the shape dialogs opened, which decides what each one does.
            int iShapeDialog = 0;
            using (var oUi = new Ui())
            {
                oUi.Answer = Answers(On<PartMasterUI.frmShapeDetails>(f => Later(f, () =>
                    {
                        // Every shape dialog browses once before the count is raised, so the first
                        // dialog's second click is its second browse.
                        Ui.Field<Button>(f, "btnBrowse").PerformClick();
                        if (++iShapeDialog == 1)
                        {
                            Ui.Field<Button>(f, "btnBrowse").PerformClick();
                            Ui.Field<Button>(f, "btnOK").PerformClick();
                            return;
                        }
                        if (iShapeDialog == 2)
                        {
                            Ui.Field<Button>(f, "btnCancel").PerformClick();
                            return;
                        }
                        // The third dialog fills both dimensions of ROD, 12.5 and 500, which the
                        // database later holds as DIM_VALUE_1 and DIM_VALUE_2.
                        GridView oDimensions = Ui.Field<GridView>(f, "grvVariableItems");
                        var oValue = Ui.Field<DevExpress.XtraGrid.Columns.GridColumn>(f, "gcValue");
                        TypeNumber(Edit(oDimensions, oValue, "VAR_SIZE1"), "12.5");
                        TypeNumber(Edit(oDimensions, oValue, "VAR_SIZE2"), "500");
                        Ui.Field<Button>(f, "btnOK").PerformClick();
                    })),
                    On<Search.frmSerach>(f => Later(f, () => Pick(f, oPicks.Dequeue()))),
                    On<Utilities.frmSelectUsers>(f => DialogResult.Cancel),
                    On<frmAdditionalOperations>(f => { Ui.Field<Button>(f, "btnNo").PerformClick(); return DialogResult.No; }));
                frmPartMaster oForm = Open(oTools);
                Choose(oForm, 9);
                Type(oForm, "PART_NO", sNo);
                Type(oForm, "PART_DESC", "Shaped part");
                // ROD, then the plain shape, then OK: the part keeps no conversion of ROD; ROD, then Cancel: nothing changes.
                Run(oForm, "nbiShape_LinkClicked");
                Assert.Equal(sPlain, Shown(oForm, "SHAPE_CODE"));
                // After ROD and then the plain shape, no conversion table is kept for the part;
                // the plain shape brings none and ROD's has been dropped.
                Assert.False(Ui.Field<DataSet>(oForm, "oDsPartDetails").Tables.Contains("Conv_Type_Details"));
                Run(oForm, "nbiShape_LinkClicked");
                // Cancelling the second dialog leaves the shape and the missing table as they
                // were.
                Assert.Equal(sPlain, Shown(oForm, "SHAPE_CODE"));
                Assert.False(Ui.Field<DataSet>(oForm, "oDsPartDetails").Tables.Contains("Conv_Type_Details"));
                // ROD, then the plain shape, through the shape cell's button.
                Lookup(oForm, "SHAPE_CODE");
                Lookup(oForm, "SHAPE_CODE");
                Assert.Equal(sPlain, Shown(oForm, "SHAPE_CODE"));
                Assert.False(Ui.Field<DataSet>(oForm, "oDsPartDetails").Tables.Contains("Conv_Type_Details"));
                Run(oForm, "nbiShape_LinkClicked");
                // The third dialog sets ROD with its dimensions, and the save below stores them.
                Assert.Equal("ROD", Shown(oForm, "SHAPE_CODE"));
                Run(oForm, "btnSave_Click");
                oForm.Close();
                // Create special from it, as Part Search's menu does, with Basic and Shape but not Genealogy ticked.
                oUi.Messages.Clear();
                oUi.Answer = MailAndNoDetails();
                // The paste options form is filled and confirmed; its data set oDsPasteOptions
                // then goes to the new form.
                var oOptions = new PartMasterUI.frmPartPasteOptions(ref oTools);
                oOptions.Show();
                Ui.Field<CheckBox>(oOptions, "chkBasicDetails").Checked = true;
                Ui.Field<CheckBox>(oOptions, "chkShapeDetails").Checked = true;
                Ui.Field<Button>(oOptions, "btnOk").PerformClick();
                // The form opens on the saved part, found by its number, together with the paste
                // options; node 9 and 3 are passed as the constructor takes them.
                oForm = new frmPartMaster(ref oTools, int.Parse(Value(oTools, "SELECT PART_ID FROM PART_MASTER WHERE PART_NO = '" + sNo + "'")), 9, 3, oOptions.oDsPasteOptions);
                // The operation is set before Show, so the form loads as a create-from.
                oForm.iPartOperations = Convert.ToInt32(PartTools.Part_Operations.create_from);
                oForm.Show();
                Ui.Pump();
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                // The copy moves to node 10 and gets its own number before saving.
                Choose(oForm, 10);
                Type(oForm, "PART_NO", sCopy);
                Run(oForm, "btnSave_Click");
                oForm.Close();
            }
            // The first part keeps ROD with 12.5 and 500, and a single conversion row of ROD.
            string sPartId = Value(oTools, "SELECT PART_ID FROM PART_MASTER WHERE PART_NO = '" + sNo + "'");
            Assert.Equal("ROD 12.5 500", Value(oTools, "SELECT S.SHAPE_CODE || ' ' || P.DIM_VALUE_1 || ' ' || P.DIM_VALUE_2 FROM PART_MASTER P JOIN SHAPE_MASTER S ON S.SHAPE_ID = P.SHAPE_ID WHERE P.PART_ID = " + sPartId));
            Assert.Equal("Length M 0.001", Value(oTools, "SELECT CON_TYPE || ' ' || CON_UOM || ' ' || CON_FACT FROM PART_UOM_CONV_FACTOR WHERE PART_ID = " + sPartId));
            // The copy has the description, shape and dimensions pasted from the first part, but
            // node 10 and not 9.
            Assert.Equal("Shaped part 10 ROD 12.5 500", Value(oTools, "SELECT P.PART_DESC || ' ' || P.GENO_KEY || ' ' || S.SHAPE_CODE || ' ' || P.DIM_VALUE_1 || ' ' || P.DIM_VALUE_2 FROM PART_MASTER P JOIN SHAPE_MASTER S ON S.SHAPE_ID = P.SHAPE_ID WHERE P.PART_NO = '" + sCopy + "'"));
            // Only mail files written since dStart count; starting one second early leaves room
            // for coarse file times. The copy's creation mail must go to this user's address.
            Assert.Contains(new DirectoryInfo(sMailFolder).GetFiles("*.eml").Where(f => f.LastWriteTime >= dStart).Select(f => File.ReadAllText(f.FullName)),
                m => m.Contains(oTools.LoginName + "@localhost") && m.Contains("Part " + sCopy + " has been Created"));
        }

        [Fact]
        public void SourceDialogGivesThePartItsSourceAndVendors()
        {
            Tools oTools = NewUser();
            string sNo = UniqueNo("NPV");
            using (var oUi = new Ui())
            {
                oUi.Answer = Answers(On<frmPartSourceVendor>(f => Later(f, () =>
                    {
                        // Source 1 is chosen; the first vendor row gets the remark "Preferred"
                        // before OK.
                        Ui.Field<ComboBox>(f, "cboSource").SelectedValue = 1;
                        Ui.Field<DataTable>(f, "oDtGrid").Rows[0]["VENDOR_REMARKS"] = "Preferred";
                        Ui.Field<Button>(f, "btnOk").PerformClick();
                    })),
                    On<Utilities.frmSelectUsers>(f => DialogResult.Cancel),
                    On<frmAdditionalOperations>(f => { Ui.Field<Button>(f, "btnNo").PerformClick(); return DialogResult.No; }));
                frmPartMaster oForm = Open(oTools);
                Choose(oForm, 10);
                Type(oForm, "PART_NO", sNo);
                Type(oForm, "PART_DESC", "Bought part");
                Run(oForm, "nbiSource_LinkClicked");
                // The chosen source appears in the grid by its name.
                Assert.Equal("Bought out", Shown(oForm, "SOURCE_NAME"));
                Run(oForm, "btnSave_Click");
                oForm.Close();
            }
            // The part is found only if it was saved with source 1.
            string sPartId = Value(oTools, "SELECT PART_ID FROM PART_MASTER WHERE PART_NO = '" + sNo + "' AND SOURCE_ID = 1");
            // The vendor row keeps its code, priority and the typed remark.
            Assert.Equal("V001 1 Preferred", Value(oTools, "SELECT VENDOR_CODE || ' ' || PRIORITY || ' ' || VENDOR_REMARKS FROM PART_SOURCE_VENDOR_DETAILS WHERE PART_ID = " + sPartId));
        }

        [Fact]
        public void PreAssignedWorkflowStartsWhenThePartIsSaved()
        {
            Tools oTools = NewUser();
            string sNo = UniqueNo("NPW"), sNext = UniqueNo("NPW");
            using (var oUi = new Ui())
            {
                // The workflow dialog is found by its name in the assembly of
                // Document.DocumentTools, then answered with its OK button.
                oUi.Answer = Answers(On(typeof(Document.DocumentTools).Assembly.GetType("Document.frmAssignWorkflow"), f => Later(f, () => Button(f, "OK").PerformClick())),
                    On<frmPartSourceVendor>(f => Later(f, () =>
                    {
                        Ui.Field<ComboBox>(f, "cboSource").SelectedValue = 1;
                        Ui.Field<Button>(f, "btnOk").PerformClick();
                    })),
                    On<Utilities.frmSelectUsers>(f => DialogResult.Cancel),
                    On<frmAdditionalOperations>(f => { Ui.Field<Button>(f, "btnNo").PerformClick(); return DialogResult.No; }));
                frmPartMaster oForm = Open(oTools);
                Choose(oForm, 9);
                Type(oForm, "PART_NO", sNo);
                Type(oForm, "PART_DESC", "Part with a workflow");
                Run(oForm, "nbiSource_LinkClicked");
                // The guided assignment link opens the workflow dialog; the box ticked after it
                // makes the workflow start on save.
                Run(oForm, "lblGuidedAssign_LinkClicked");
                Ui.Field<CheckBox>(oForm, "chkStartWorkFlow").Checked = true;
                Run(oForm, "btnSave_Click");
                // M_2348 must be among the messages, not the only one.
                Assert.Contains(WMsg.MsgManager.GetMessage("M_2348"), oUi.Messages);
                // The form stays open: the next part, on a node without a workflow, gets none of the first part's input.
                Choose(oForm, 10);
                Type(oForm, "PART_NO", sNext);
                Type(oForm, "PART_DESC", "Next part");
                Run(oForm, "btnSave_Click");
                oForm.Close();
            }
            // The first part's workflow run, its source and its one vendor row, joined into one
            // string.
            Assert.Equal("1 1 1", Value(oTools, "SELECT R.WF_TEAM_ID || ' ' || P.SOURCE_ID || ' ' || (SELECT COUNT(*) FROM PART_SOURCE_VENDOR_DETAILS V WHERE V.PART_ID = P.PART_ID) FROM WF_RUN R JOIN PART_MASTER P ON P.PART_ID = R.OBJECT_ID WHERE R.OBJECT_TYPE = 'PRT' AND P.PART_NO = '" + sNo + "'"));
            // The second part has no source and no workflow team, which COALESCE shows as "-", and
            // no vendor rows or workflow runs.
            Assert.Equal("- - 0 0", Value(oTools, "SELECT COALESCE(P.SOURCE_ID::text, '-') || ' ' || COALESCE(P.WORK_FLOW_TEAM_ID::text, '-') || ' ' || (SELECT COUNT(*) FROM PART_SOURCE_VENDOR_DETAILS V WHERE V.PART_ID = P.PART_ID)"
                + " || ' ' || (SELECT COUNT(*) FROM WF_RUN R WHERE R.OBJECT_TYPE = 'PRT' AND R.OBJECT_ID = P.PART_ID) FROM PART_MASTER P WHERE P.PART_NO = '" + sNext + "'"));
        }

        [Fact]
        public void SaveCreatesThePartRegistersItsNumberMailsAndOpensItsDetails()
        {
            Tools oTools = NewUser();
            string sMailFolder = MailServer.MailDrop.Folder();
            DateTime dStart = DateTime.Now.AddSeconds(-1);
            string sDetails = null;
            using (var oUi = new Ui())
            {
                // Here the question after saving is answered Yes, which opens the part's details.
                // That dialog's steps read six property values from its grid and close it.
                oUi.Answer = Answers(On<Utilities.frmSelectUsers>(f => { Button(f, "Send").PerformClick(); return DialogResult.OK; }),
                    On<frmAdditionalOperations>(f => { Ui.Field<Button>(f, "btnYes").PerformClick(); return DialogResult.Yes; }),
                    On<frmPartDetails>(f => Later(f, () =>
                    {
                        DataTable oProperties = ((DataView)Ui.Field<DevExpress.XtraGrid.GridControl>(f, "grdPartProperties").DataSource).Table;
                        sDetails = string.Join(" ", new[] { "PART_NO", "PART_DESC", "GENO_KEY", "CHAR_MATERIAL", "UNIT_WEIGHT", "ROHS" }.Select(s => oProperties.Select("FIELD_NAME = '" + s + "'")[0]["VALUE"]));
                        f.Close();
                    })),
                    On<Form>(f => Later(f, () => Pick(f, "KG"))));
                frmPartMaster oForm = Open(oTools);
                Choose(oForm, 10);
                Lookup(oForm, "PART_NO");
                Type(oForm, "PART_DESC", "Saved part");
                // The weight goes through the spin box's own parsing, as typed text.
                TypeNumber(Edit(oForm, "UNIT_WEIGHT"), "0.012");
                Lookup(oForm, "WEIGHT_UOM");
                Edit(oForm, "CHAR_MATERIAL").ActiveEditor.EditValue = "Copper";
                // The group holding ROHS is clicked open, as a user would, before the value is
                // typed.
                Expand(oForm, "ROHS");
                Type(oForm, "ROHS", "Yes");
                string sNo = Shown(oForm, "PART_NO");
                Run(oForm, "btnSave_Click");
                // Saving must show exactly one message, the success message.
                Assert.Equal("Part " + sNo + " has been created successfully.", string.Join(" | ", oUi.Messages));
                // The details dialog shows the number, description, node path, material, weight
                // and RoHS of the saved part.
                Assert.Equal(sNo + " Saved part PARTS/ELEC Copper 0.012 Yes", sDetails);
                // The part is found only if number, node, description and weight were all stored.
                string sPartId = Value(oTools, "SELECT PART_ID FROM PART_MASTER WHERE PART_NO = '" + sNo + "' AND GENO_KEY = 10 AND PART_DESC = 'Saved part' AND UNIT_WEIGHT = 0.012");
                // The generated number now has STATUS 1 and points to the saved part.
                Assert.Equal("1 " + sPartId, Value(oTools, "SELECT STATUS || ' ' || OBJECT_ID FROM GENERATED_NUMBERS WHERE NUMBER_VALUE = '" + sNo + "'"));
                // Material is kept with the object's custom characteristics and RoHS with its
                // attribute values, both under object type 2.
                Assert.Equal("Copper", Value(oTools, "SELECT CHAR_MATERIAL FROM CUSTOM_OBJECT_CHAR_DETAILS WHERE OBJECT_TYPE = 2 AND OBJECT_ID = " + sPartId));
                Assert.Equal("Yes", Value(oTools, "SELECT ROHS FROM OBJECT_ATTRIBUTE_VALUES WHERE OBJECT_TYPE = 2 AND OBJECT_ID = " + sPartId));
                Assert.Contains(new DirectoryInfo(sMailFolder).GetFiles("*.eml").Where(f => f.LastWriteTime >= dStart).Select(f => File.ReadAllText(f.FullName)),
                    s => s.Contains(oTools.LoginName + "@localhost") && s.Contains("Part " + sNo + " has been Created"));
                oForm.Close();
            }
        }

        [Fact]
        public void ClosingRemembersTheViewForTheNextOpening()
        {
            Tools oTools = NewUser();
            // Copies the field layout of node 10 into a personal layout for this login, all shown,
            // so the first opening uses the personal view.
            Session.Execute(oTools, "INSERT INTO OBJECT_GENO_FIELDS_PERSONALIZE (GENO_KEY, VIEW_ID, LOGIN_NAME, FIELD_NAME, GROUP_ID, IS_MANDATORY, IS_CUSTOM, SL_NO, DISPLAY, CUSTOMIZE_OBJECT)"
                + " SELECT GENO_KEY, VIEW_ID, '" + oTools.LoginName + "', FIELD_NAME, GROUP_ID, IS_MANDATORY, IS_CUSTOM, SL_NO, 1, CUSTOMIZE_OBJECT FROM OBJECT_GENO_FIELDS WHERE GENO_KEY = 10");
            using (new Ui())
            {
                frmPartMaster oForm = Open(oTools);
                Choose(oForm, 10);
                // With the personal layout present, iViewType is 1.
                Assert.Equal(1, Ui.Field<int>(oForm, "iViewType"));
                // The option named "1" is checked before closing; the next opening must remember
                // it.
                Ui.Field<Control>(oForm, "navViewOptions").Controls.OfType<DevExpress.XtraEditors.CheckEdit>().Single(c => c.Properties.Name == "1").Checked = true;
                Ui.Pump();
                oForm.Close();
                oForm = Open(oTools);
                Choose(oForm, 10);
                // Reopening gives iViewType 0 for the view checked last.
                Assert.Equal(0, Ui.Field<int>(oForm, "iViewType"));
                oForm.Close();
            }
            // The cached view of this login for node 10 has VIEW_ID 1 and IS_PERSONALIZE 0.
            Assert.Equal("1 0", Value(oTools, "SELECT VIEW_ID || ' ' || IS_PERSONALIZE FROM OBJECT_VIEWS_CACHE WHERE GENO_KEY = 10 AND LOGIN_NAME = '" + oTools.LoginName + "'"));
        }

        [Fact]
        public void MandatoryFieldLeftEmptyShowsTheCodesMessageAndSavesNothing()
        {
            Tools oTools = NewUser();
            string sNo = UniqueNo("NPM");
            using (var oUi = new Ui())
            {
                frmPartMaster oForm = Open(oTools);
                Choose(oForm, 10);
                // Only the number is typed, so a mandatory field is left empty.
                Type(oForm, "PART_NO", sNo);
                Run(oForm, "btnSave_Click");
                // M_2424 is the only message, and no part with the number exists.
                Assert.Equal(WMsg.MsgManager.GetMessage("M_2424"), string.Join(" | ", oUi.Messages));
                Assert.Equal("0", Value(oTools, "SELECT COUNT(*) FROM PART_MASTER WHERE PART_NO = '" + sNo + "'"));
                // A material longer than its characteristic holds: the save says so and does not report the part as saved.
                oUi.Messages.Clear();
                oUi.Answer = MailAndNoDetails();
                Type(oForm, "PART_DESC", "Long material");
                // The material is 51 characters, one past the 50 the message names.
                Edit(oForm, "CHAR_MATERIAL").ActiveEditor.EditValue = new string('M', 51);
                Run(oForm, "btnSave_Click");
                Assert.Equal("The value of 'MATERIAL' may have at most 50 characters.", string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
            // No characteristic row exists for a part with this number.
            Assert.Equal("0", Value(oTools, "SELECT COUNT(*) FROM CUSTOM_OBJECT_CHAR_DETAILS C JOIN PART_MASTER P ON P.PART_ID = C.OBJECT_ID AND C.OBJECT_TYPE = 2 WHERE P.PART_NO = '" + sNo + "'"));
        }

        [Fact]
        public void NumberMissingOrTakenIsRefusedAndOneTypedByHandIsRegistered()
        {
            Tools oTools = NewUser();
            string sNo = UniqueNo("NPN");
            using (var oUi = new Ui())
            {
                oUi.Answer = MailAndNoDetails();
                frmPartMaster oForm = Open(oTools);
                Choose(oForm, 10);
                // No number is typed, so the save must stop with M_2461 alone.
                Type(oForm, "PART_DESC", "Numbered by hand");
                Run(oForm, "btnSave_Click");
                Assert.Equal(WMsg.MsgManager.GetMessage("M_2461"), string.Join(" | ", oUi.Messages));
                oUi.Messages.Clear();
                Type(oForm, "PART_NO", sNo);
                Run(oForm, "btnSave_Click");
                // The number typed by hand is registered once, with STATUS 1, against the part
                // saved with it.
                Assert.Equal("1 1", Value(oTools, "SELECT COUNT(*) || ' ' || MIN(G.STATUS) FROM GENERATED_NUMBERS G JOIN PART_MASTER P ON P.PART_ID = G.OBJECT_ID WHERE G.NUMBER_VALUE = '" + sNo + "' AND P.PART_NO = '" + sNo + "'"));
                oUi.Messages.Clear();
                // The same number is typed again on the form, which stays open after the save.
                Type(oForm, "PART_NO", sNo);
                Type(oForm, "PART_DESC", "Same number again");
                Run(oForm, "btnSave_Click");
                Assert.Equal("The part number " + sNo + " already exists. Please enter another part number.", string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
            // The refused save left one part with the number.
            Assert.Equal("1", Value(oTools, "SELECT COUNT(*) FROM PART_MASTER WHERE PART_NO = '" + sNo + "'"));
        }

        [Fact]
        public void ClerkIsRefusedWhereTheCreateRightIsChecked()
        {
            // This is the existing clerk login, not one made by NewUser.
            Tools oTools = Session.SignIn("clerk");
            string sNo = UniqueNo("NPC");
            using (var oUi = new Ui())
            {
                frmPartMaster oForm = Open(oTools);
                Choose(oForm, 9);
                Type(oForm, "PART_NO", sNo);
                Type(oForm, "PART_DESC", "Not allowed");
                Run(oForm, "btnSave_Click");
                // Saving on node 9 is refused with the message about the create right.
                Assert.Equal("You do not have the GENEALOGY_CREATE right on this genealogy.", string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
            // The refused save left no part with the number.
            Assert.Equal("0", Value(oTools, "SELECT COUNT(*) FROM PART_MASTER WHERE PART_NO = '" + sNo + "'"));
        }
    }
}
