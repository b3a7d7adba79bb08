/*
 * Drives the Part Details form against the database. Each test makes fresh parts with NewPart,
 * opens the form with Open and runs its private handlers with Click, then checks both the form's
 * property table and the database rows. A callback set as Ui.Answer answers the dialogs that the
 * handlers raise: it takes the form and returns a DialogResult, or null when it does not handle
 * it, so Comment, Pick, FileName and the answers built by Once chain with ??. Shown texts are read
 * back from oUi.Messages, and an answer must be set before the click that raises its dialog.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Shared;
using Xunit;

namespace PartMaster.Tests
{
    /// <summary>The jobs of Part Details (frmPartDetails) and its dialogs, each on a part of its own.</summary>
    public class PartDetailsTests
    {
        /// <summary>A new part made as New Part saves it (table "PartDetails", WBizLogics.CPartMaster.Create); its PART_ID.</summary>
        private static int NewPart(Tools roTools, string rsPrefix, int riGenoKey = 10)
        {
            // Eight hex digits of a new GUID tell parts of one prefix apart across tests and runs;
            // for example, prefix PD1 gives a number like PD1-3F2A9C01.
            string sNo = rsPrefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            var oDs = new DataSet();
            DataTable oDt = oDs.Tables.Add("PartDetails");
            foreach (string sColumn in new[] { "PART_NO", "PART_DESC", "GENO_KEY", "REV_SERIES_ID", "UOM", "PART_TYPE_CODE", "IS_APPROVAL_REQD", "IS_WF_REQD" })
                oDt.Columns.Add(sColumn);
            // The values follow the column order above, so riGenoKey lands in GENO_KEY and both
            // flags of the new part start at 0.
            oDt.Rows.Add(sNo, "Part " + sNo, riGenoKey, 1, "NOS", "STD", 0, 0);
            int iPartId = -1, iStatus = -1;
            string sErr = string.Empty;
            // Create fills iPartId through its ref parameter, and any return other than SUCCESS
            // fails the test here, before a form is opened.
            Assert.Equal(WBizLogics.CEnum.ReturnCodes.SUCCESS, new WBizLogics.CPartMaster().Create(ref oDs, ref iPartId, ref iStatus, ref sErr, roTools));
            return iPartId;
        }

        private static string Value(Tools roTools, string rsSql)
        {
            string sValue = string.Empty, sErr = string.Empty;
            // GetSingleValue must return 1; otherwise its error text becomes the assertion
            // message, so a bad query fails with the database's reason.
            Assert.True(roTools.GetSingleValue(rsSql, ref sValue, ref sErr) == 1, sErr);
            return sValue;
        }

        /// <summary>Opens Part Details as Part Search does and lets it load.</summary>
        private static frmPartDetails Open(Tools roTools, int riPartId)
        {
            var oForm = new frmPartDetails(riPartId, ref roTools);
            oForm.Show();
            // Pumping after Show lets the load work the form queued finish before the test reads
            // its grids or clicks anything.
            Ui.Pump();
            return oForm;
        }

        /// <summary>Runs a handler of the form as its control would.</summary>
        private static void Click(Form roForm, string rsHandler)
        {
            // The handler is looked up by name among the non-public instance methods; a misspelled
            // name yields null, and the test then fails with a NullReferenceException before
            // anything runs.
            MethodInfo oMethod = typeof(frmPartDetails).GetMethod(rsHandler, BindingFlags.Instance | BindingFlags.NonPublic);
            // The sender is always null. The second argument is EventArgs.Empty only when the
            // handler's parameter is exactly EventArgs, and null for any other argument type.
            oMethod.Invoke(roForm, new object[] { null, oMethod.GetParameters()[1].ParameterType == typeof(EventArgs) ? EventArgs.Empty : null });
            // Pumping afterwards lets anything the handler queued run before the test asserts.
            Ui.Pump();
        }

        private static DataTable Properties(Form roForm)
        {
            // The grid is bound to a DataView whose Table holds one row per property, with
            // FIELD_NAME and VALUE. EditedPropertiesAreSaved shows that edits to this table are
            // what btnOk_Click saves.
            return ((DataView)Ui.Field<DevExpress.XtraGrid.GridControl>(roForm, "grdPartProperties").DataSource).Table;
        }

        [Fact]
        public void EditedPropertiesAreSaved()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD1");
            using (var oUi = new Ui())
            {
                var oForm = Open(oTools, iPartId);
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                DataTable oProps = Properties(oForm);
                // An empty mandatory description makes the first save refuse, which produces the
                // first of the two expected messages.
                oProps.Select("FIELD_NAME = 'PART_DESC'")[0]["VALUE"] = string.Empty;
                Click(oForm, "btnOk_Click");
                // With the description filled, three fields are set, so that one save must write
                // three different tables, each checked after the form closes.
                oProps.Select("FIELD_NAME = 'PART_DESC'")[0]["VALUE"] = "Edited description";
                oProps.Select("FIELD_NAME = 'CHAR_MATERIAL'")[0]["VALUE"] = "Steel";
                oProps.Select("FIELD_NAME = 'ROHS'")[0]["VALUE"] = "Yes";
                Click(oForm, "btnOk_Click");
                Assert.Equal("Please enter values for all mandatory part properties before saving the part.\n\nDescription * | The part is saved.", string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
            Assert.Equal("Edited description", Value(oTools, "SELECT PART_DESC FROM PART_MASTER WHERE PART_ID = " + iPartId));
            Assert.Equal("Steel", Value(oTools, "SELECT CHAR_MATERIAL FROM CUSTOM_OBJECT_CHAR_DETAILS WHERE OBJECT_TYPE = 2 AND OBJECT_ID = " + iPartId));
            Assert.Equal("Yes", Value(oTools, "SELECT ROHS FROM OBJECT_ATTRIBUTE_VALUES WHERE OBJECT_TYPE = 2 AND PLANT_ID = 1 AND OBJECT_ID = " + iPartId));
        }

        /// <summary>Answers the comment box of a status change with a comment.</summary>
        private static DialogResult? Comment(Form roForm)
        {
            // Any other form gets null, so an answer chained after this one with ?? can still
            // handle it.
            if (!(roForm is Utilities.frmInputBox)) return null;
            Ui.Field<TextBox>(roForm, "txtInput").Text = "Checked";
            return DialogResult.OK;
        }

        private static string Status(Tools roTools, int riPartId)
        {
            // Joins status and internal revision, for example 1/0 for a part approved in its first
            // revision, so that one assertion checks both.
            return Value(roTools, "SELECT PART_STATUS || '/' || INT_REV_NO FROM PART_MASTER WHERE PART_ID = " + riPartId);
        }

        [Fact]
        public void ApproveTakesThePartToApproved()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD2");
            // Set in the database before Open, so the form loads the part with approval required.
            Session.Execute(oTools, "UPDATE PART_MASTER SET IS_APPROVAL_REQD = 1 WHERE PART_ID = " + iPartId);
            using (var oUi = new Ui { Answer = Comment })
            {
                var oForm = Open(oTools, iPartId);
                Click(oForm, "nbiApprove_LinkClicked");
                // The form's own table shows the new status at once; the database is checked after
                // the form closes.
                Assert.Equal("Approved", Properties(oForm).Select("FIELD_NAME = 'PART_STATUS'")[0]["VALUE"]);
                oForm.Close();
            }
            Assert.Equal("1/0", Status(oTools, iPartId));
        }

        [Fact]
        public void ReleaseTakesTheApprovedPartToReleased()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD3");
            // Setting status 1 directly puts the part where Approve would leave it, so only
            // Release is exercised.
            Session.Execute(oTools, "UPDATE PART_MASTER SET PART_STATUS = 1 WHERE PART_ID = " + iPartId);
            using (var oUi = new Ui())
            {
                var oForm = Open(oTools, iPartId);
                Click(oForm, "nbiRelease_LinkClicked");
                Assert.Equal("Released", Properties(oForm).Select("FIELD_NAME = 'PART_STATUS'")[0]["VALUE"]);
                oForm.Close();
            }
            // Release moves status 1 to 2 and leaves the internal revision at 0.
            Assert.Equal("2/0", Status(oTools, iPartId));
        }

        [Fact]
        public void ReviseShowsTheNextRevisionOfTheSeries()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD4");
            // The part starts released, at status 2; the revise below adds internal revision 1 and
            // shows external revision B.
            Session.Execute(oTools, "UPDATE PART_MASTER SET PART_STATUS = 2, IS_APPROVAL_REQD = 1 WHERE PART_ID = " + iPartId);
            using (var oUi = new Ui { Answer = Comment })
            {
                var oForm = Open(oTools, iPartId);
                Click(oForm, "nbiRevise_LinkClicked");
                // The test expects exactly one message, so any extra warning or error during the
                // revise fails the test and shows its text.
                Assert.True(oUi.Messages.Count == 1, string.Join(" | ", oUi.Messages));
                Assert.Equal("B", Properties(oForm).Select("FIELD_NAME = 'EXTERNAL_REV_NO'")[0]["VALUE"]);
                // The revision, approved and released, ends and is revised again.
                Click(oForm, "nbiApprove_LinkClicked");
                Click(oForm, "nbiRelease_LinkClicked");
                // Once the revision is released, status 2, internal revision 1 and IS_UNDER_REV 0
                // read together as 2/1 0.
                Assert.Equal("2/1 0", Status(oTools, iPartId) + " " + Value(oTools, "SELECT IS_UNDER_REV FROM PART_MASTER WHERE PART_ID = " + iPartId));
                Click(oForm, "nbiRevise_LinkClicked");
                Assert.Equal("C", Properties(oForm).Select("FIELD_NAME = 'EXTERNAL_REV_NO'")[0]["VALUE"]);
                oForm.Close();
            }
            // After two revisions the part is back at status 0 with internal revision 2, which
            // reads as 0/2.
            Assert.Equal("0/2", Status(oTools, iPartId));
            // Revision 1 keeps its number B and gains an effective date; the IS NOT NULL boolean
            // concatenates as true, giving B/true.
            Assert.Equal("B/true", Value(oTools, "SELECT REVISION_NO || '/' || (EFFECTIVE_DATE IS NOT NULL) FROM PART_MASTER_REV WHERE INT_REV_NO = 1 AND PART_ID = " + iPartId));
        }

        [Fact]
        public void FastTrackReviseRevisesAtOnce()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD5");
            Session.Execute(oTools, "UPDATE PART_MASTER SET PART_STATUS = 2 WHERE PART_ID = " + iPartId);
            // A shell form is built on the same session and disposed with the Ui, so it exists for
            // the whole time Part Details is open.
            using (var oUi = new Ui())
            using (var oShell = new PartMasterApp.frmShell(oTools))
            {
                var oForm = Open(oTools, iPartId);
                Click(oForm, "nbiFTRevise_LinkClicked");
                Assert.Equal("Work In Progress", Properties(oForm).Select("FIELD_NAME = 'PART_STATUS'")[0]["VALUE"]);
                oForm.Close();
            }
            // One fast track click ends at 0/1, work in progress at internal revision 1, with no
            // approve or release in between.
            Assert.Equal("0/1", Status(oTools, iPartId));
        }

        [Fact]
        public void ObsoleteThenRevokeBringsThePartBackToReleased()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD6");
            Session.Execute(oTools, "UPDATE PART_MASTER SET PART_STATUS = 2 WHERE PART_ID = " + iPartId);
            using (var oUi = new Ui { Answer = Comment })
            {
                var oForm = Open(oTools, iPartId);
                Click(oForm, "nbiObsolate_LinkClicked");
                // Checked in the database between the two clicks: obsolete moves the released
                // status 2 to 3 without a new revision.
                Assert.Equal("3/0", Status(oTools, iPartId));
                Click(oForm, "nbiRevoke_LinkClicked");
                Assert.Equal("Released", Properties(oForm).Select("FIELD_NAME = 'PART_STATUS'")[0]["VALUE"]);
                oForm.Close();
            }
            // Revoke takes status 3 back to 2, at revision 0.
            Assert.Equal("2/0", Status(oTools, iPartId));
        }

        [Fact]
        public void DeleteRemovesThePart()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD7");
            using (var oUi = new Ui())
            {
                var oForm = Open(oTools, iPartId);
                Click(oForm, "nbiDelete_LinkClicked");
                // Deleting closes the form, so the test does not call Close on it.
                Assert.True(oForm.IsDisposed);
            }
            Assert.Equal("0", Value(oTools, "SELECT COUNT(*) FROM PART_MASTER WHERE PART_ID = " + iPartId));
        }

        [Fact]
        public void ReplaceGivesThePartItsNewNumber()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD8");
            string sOld = Value(oTools, "SELECT PART_NO FROM PART_MASTER WHERE PART_ID = " + iPartId);
            // The new number keeps the old suffix with PD8 replaced by PD8N; for example,
            // PD8-1A2B3C4D becomes PD8N-1A2B3C4D.
            string sNew = sOld.Replace("PD8", "PD8N");
            bool bAnswered = false;
            using (var oUi = new Ui())
            {
                oUi.Answer = f =>
                {
                    // Acts only on the first part-replace dialog, because bAnswered stays true
                    // afterwards; every other form, and any later replace dialog, gets null.
                    if (!(f is frmPartReplace) || bAnswered) return null;
                    bAnswered = true;
                    Ui.Field<TextBox>(f, "txtPartNo").Text = sNew;
                    // The OK click is queued with BeginInvoke and the callback returns null, so
                    // the dialog opens normally and the queued click then runs from its message
                    // loop.
                    f.BeginInvoke(new Action(Ui.Field<Button>(f, "btnOK").PerformClick));
                    return null;
                };
                var oForm = Open(oTools, iPartId);
                // With documents numbered as their part, the number given up is marked deleted, not the new one.
                Session.Execute(oTools, "UPDATE config_part SET doc_no_eqlto_part_no = 1");
                // The finally sets the value back to 0 even when the click throws, so later tests
                // always find it at 0.
                try { Click(oForm, "nbiReplace_LinkClicked"); }
                finally { Session.Execute(oTools, "UPDATE config_part SET doc_no_eqlto_part_no = 0"); }
                Assert.Equal(sNew, Properties(oForm).Select("FIELD_NAME = 'PART_NO'")[0]["VALUE"]);
                oForm.Close();
            }
            // Both numbers stay on the part: PART_NO holds the new number and OLD_PART_NO the old
            // one, joined with a slash.
            Assert.Equal(sNew + "/" + sOld, Value(oTools, "SELECT PART_NO || '/' || OLD_PART_NO FROM PART_MASTER WHERE PART_ID = " + iPartId));
            // Ordering by a boolean puts false first, so the new number's status comes before the
            // old one's; 1/2 means status 1 for the new number and 2 for the old.
            Assert.Equal("1/2", Value(oTools, "SELECT string_agg(status::text, '/' ORDER BY number_value = '" + sOld + "') FROM generated_numbers WHERE number_value IN ('" + sNew + "', '" + sOld + "')"));
        }

        /// <summary>Answers a dialog of type T once: the action runs after the dialog is up (it may open further dialogs).</summary>
        private static Func<Form, DialogResult?> Once<T>(Action<T> raAct) where T : Form
        {
            // Each call to Once gets its own flag, so two answers made by Once can be chained and
            // each still acts only once.
            bool bDone = false;
            return f =>
            {
                if (bDone || !(f is T)) return null;
                bDone = true;
                // The action is queued rather than run now, so it finds the dialog already shown
                // and may open further dialogs from inside it.
                f.BeginInvoke(new Action(() => raAct((T)f)));
                // Returning null leaves the dialog to be shown normally and lets a callback
                // chained after this one see the same form.
                return null;
            };
        }

        [Fact]
        public void ExtendToPlantsAddsThePlantWithItsAttributes()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD9");
            using (var oUi = new Ui())
            {
                var oExtend = Once<frmExtendPartToPlants>(f =>
                {
                    // Marks the P2 row of the dialog's plant table, extends, and closes the
                    // dialog; the attribute dialog is answered separately by oAttributes.
                    Ui.Field<DataTable>(f, "oDtPlants").Select("PLANT_CODE = 'P2'")[0]["SELECTED"] = true;
                    Ui.Field<Button>(f, "btnExtend").PerformClick();
                    f.Close();
                });
                var oAttributes = Once<PartMasterUI.frmPlantAttributes>(f =>
                {
                    // The first attribute row gets ROHS No, which the query on PLANT_ID 2 expects
                    // after the form closes.
                    Ui.Field<DataSet>(f, "oDsAttributes").Tables[0].Rows[0]["ROHS"] = "No";
                    Ui.Field<Button>(f, "btnOk").PerformClick();
                });
                // Each answer returns null for forms it ignores, so every form is offered first to
                // oExtend and then to oAttributes.
                oUi.Answer = f => oExtend(f) ?? oAttributes(f);
                var oForm = Open(oTools, iPartId);
                Click(oForm, "nbiExtendPart_LinkClicked");
                Assert.Contains("The part is extended to: P2.", oUi.Messages);
                oForm.Close();
            }
            Assert.Equal("No", Value(oTools, "SELECT ROHS FROM OBJECT_ATTRIBUTE_VALUES WHERE OBJECT_TYPE = 2 AND PLANT_ID = 2 AND OBJECT_ID = " + iPartId));
            Assert.Equal("2", Value(oTools, "SELECT OPERATION_TYPE FROM PLANT_OBJECTS WHERE OBJECT_TYPE = 2 AND PLANT_ID = 2 AND OBJECT_ID = " + iPartId));
        }

        /// <summary>Picks the row of a pick list (Workflow, Document) whose column has the value.</summary>
        private static DialogResult? Pick(Form roForm, string rsColumn, string rsValue)
        {
            // Matched by type name rather than by type, since frmPickList is not referenced
            // directly here; any other form gets null.
            if (roForm.GetType().Name != "frmPickList") return null;
            foreach (DataGridViewRow oRow in Ui.Field<DataGridView>(roForm, "grdRows").Rows)
                oRow.Selected = ((DataRowView)oRow.DataBoundItem)[rsColumn].ToString() == rsValue;
            // The private Accept is invoked directly on the list, after which OK is reported.
            roForm.GetType().GetMethod("Accept", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(roForm, null);
            return DialogResult.OK;
        }

        [Fact]
        public void AssignedWorkflowReachesTheClerkAndIsFlushed()
        {
            Tools oTools = Session.SignIn();
            // Made with key 9 instead of the default 10, and both flags are set before Open.
            int iPartId = NewPart(oTools, "PD10", 9);
            Session.Execute(oTools, "UPDATE PART_MASTER SET IS_APPROVAL_REQD = 1, IS_WF_REQD = 1 WHERE PART_ID = " + iPartId);
            // The pick list is answered with the PART-APPROVAL team, and a form titled Workflow is
            // cancelled so that showing the workflow later closes at once.
            using (var oUi = new Ui { Answer = f => Pick(f, "WF_TEAM_NAME", "PART-APPROVAL") ?? (f.Text == "Workflow" ? DialogResult.Cancel : (DialogResult?)null) })
            {
                var oForm = Open(oTools, iPartId);
                Click(oForm, "nbiStartAssignWF_LinkClicked");
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                Tools oClerk = Session.SignIn("clerk");
                DataSet oDs = null;
                string sErr = string.Empty;
                string[] aSql = null;
                // Read in the clerk's session: the part must appear exactly once in the clerk's
                // workspace data, showing that the assigned workflow reached that user.
                Assert.True(new PartTools(ref oClerk).GetPartWorkspaceData(string.Empty, string.Empty, ref oDs, 0, ref sErr, ref aSql) == 1, sErr);
                Assert.Single(oDs.Tables[0].Select("PART_ID = " + iPartId));
                Click(oForm, "nbiShowWF_LinkClicked");
                // The workflow is shown first and cancelled, then flushed; the last message
                // confirms the flush, and afterwards no WF_RUN row of the part may remain.
                Click(oForm, "nbiFlushWF_LinkClicked");
                Assert.Equal("The workflow of the part is flushed.", oUi.Messages.Last());
                oForm.Close();
            }
            Assert.Equal("0", Value(oTools, "SELECT COUNT(*) FROM WF_RUN WHERE OBJECT_TYPE = 'PRT' AND OBJECT_ID = " + iPartId));
        }

        [Fact]
        public void WhereUsedShowsTheBomsUpward()
        {
            Tools oTools = Session.SignIn();
            int iChild = NewPart(oTools, "PD11"), iParent = NewPart(oTools, "PD11"), iTop = NewPart(oTools, "PD11");
            // Each line is parent, child, quantity, so the parent holds the child twice and the
            // top part holds the parent once; each detail row takes that parent's highest BOM_ID,
            // the header just inserted.
            foreach (int[] aLine in new[] { new[] { iParent, iChild, 2 }, new[] { iTop, iParent, 1 } })
                Session.Execute(oTools, "INSERT INTO BOM_HDR (PARENT_PART_ID, IS_VARIANT) VALUES (" + aLine[0] + ", 0)",
                    "INSERT INTO BOM_DTL (BOM_ID, CHILD_PART_ID, BASE_QTY, SUB_ITEM_NO) SELECT MAX(BOM_ID), " + aLine[1] + ", " + aLine[2] + ", '10' FROM BOM_HDR WHERE PARENT_PART_ID = " + aLine[0]);
            using (var oUi = new Ui())
            {
                var oForm = Open(oTools, iChild);
                Click(oForm, "navBarItem25_LinkClicked");
                var oTree = Ui.Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlPartUsedList");
                // The first node is the BOM group. Under it is the parent part, with quantity 2 in
                // column 9, and under that the top part, one level further up.
                var oBom = oTree.Nodes[0];
                Assert.Equal("BOM", oBom.GetValue(0));
                Assert.Equal(iParent.ToString(), oBom.Nodes[0].GetValue(1));
                Assert.Equal("2", oBom.Nodes[0].GetValue(9));
                Assert.Equal(iTop.ToString(), oBom.Nodes[0].Nodes[0].GetValue(1));
                // The second top node must hold exactly one child, and no message may be shown
                // while the tree is built.
                Assert.Equal(1, oTree.Nodes[1].Nodes.Count);
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
        }

        /// <summary>Focuses the document's row in the documents grid, as a click on it does.</summary>
        private static void FocusDocument(Form roForm, int riDocId)
        {
            var oView = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(roForm, "gvLink");
            // Every row's IDOC_ID is compared as text; with no match the focus stays where it was,
            // and with several matches the last one wins.
            for (int iHandle = 0; iHandle < oView.RowCount; iHandle++)
                if (oView.GetDataRow(iHandle)["IDOC_ID"].ToString() == riDocId.ToString()) oView.FocusedRowHandle = iHandle;
        }

        [Fact]
        public void RelatedDocumentIsListedOpensAndIsRemoved()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD12");
            // The part id in the file name keeps the files of different parts apart in the shared
            // temp folder.
            string sFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "drawing-" + iPartId + ".txt");
            System.IO.File.WriteAllText(sFile, "drawing of part " + iPartId);
            using (var oUi = new Ui())
            {
                var oRelate = Once<frmRelateObject>(f =>
                {
                    Ui.Field<Button>(f, "cmdSelect").PerformClick();
                    Ui.Field<Button>(f, "cmdOK").PerformClick();
                });
                // The relate dialog selects and confirms, a new-document form gets the temp file
                // through New, a DialogForm is cancelled, and any other form is left alone.
                oUi.Answer = f => oRelate(f) ?? (f.GetType().Name == "frmNewDocument" ? New(f, sFile) : f.GetType().Name == "DialogForm" ? DialogResult.Cancel : (DialogResult?)null);
                var oForm = Open(oTools, iPartId);
                Click(oForm, "tsmAddAD_Click");
                // The document id comes from the link row that the add created, and the grid and
                // the part's HAS_DOCUMENTS flag are checked against it.
                int iDocId = int.Parse(Value(oTools, "SELECT IDOC_ID FROM PART_DOCUMENTS WHERE PART_ID = " + iPartId));
                Assert.Single(Ui.Rows(Ui.Field<object>(oForm, "gcDocuments")).Select("IDOC_ID = " + iDocId));
                Assert.Equal("1", Value(oTools, "SELECT HAS_DOCUMENTS FROM PART_MASTER WHERE PART_ID = " + iPartId));
                string sKept = Value(oTools, "SELECT FS.FILE_PATH FROM DOC_INFO DI JOIN FILE_STORE FS ON FS.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = " + iDocId);
                // The stored copy must exist under the document folder, at the path that
                // FILE_STORE records.
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(FileManager.FileManager.DocumentFolder(oTools), sKept)));

                string sOpenFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PartMaster", iDocId.ToString());
                // Removing the folder first makes the file found after viewing this run's copy;
                // Single throws if there is none or more than one.
                if (System.IO.Directory.Exists(sOpenFolder)) System.IO.Directory.Delete(sOpenFolder, true);
                FocusDocument(oForm, iDocId);
                Click(oForm, "tsmViewAd_Click");
                string sOpened = System.IO.Directory.GetFiles(sOpenFolder).Single();
                Assert.Equal("drawing of part " + iPartId, System.IO.File.ReadAllText(sOpened));

                FocusDocument(oForm, iDocId);
                Click(oForm, "tsmRemoveAD_Click");
                Assert.Empty(Ui.Rows(Ui.Field<object>(oForm, "gcDocuments")).Select("IDOC_ID = " + iDocId));
                // The remove shows exactly one message, and afterwards the part no longer counts
                // as having documents.
                Assert.True(oUi.Messages.Count == 1, string.Join(" | ", oUi.Messages));
                Assert.Equal("0", Value(oTools, "SELECT HAS_DOCUMENTS FROM PART_MASTER WHERE PART_ID = " + iPartId));
                oForm.Close();
            }
        }

        /// <summary>Fills the new document's file and confirms it.</summary>
        private static DialogResult? New(Form roForm, string rsFile)
        {
            // Does not check the form type; the caller invokes it only for frmNewDocument.
            Ui.Field<TextBox>(roForm, "txtFile").Text = rsFile;
            return DialogResult.OK;
        }

        [Fact]
        public void CheckedInDocumentKeepsTheEditedFile()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD13");
            string sFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "spec-" + iPartId + ".txt");
            System.IO.File.WriteAllText(sFile, "first");
            int iFileId = 0;
            string sErr = string.Empty;
            // Store puts the file in the file store and returns its id by ref, and the DOC_INFO
            // row below points to that id.
            Assert.True(new FileManager.FileManager(ref oTools).Store(ref iFileId, sFile, ref sErr) == 1, sErr);
            // The document and its link to the part are inserted directly, so only check out and
            // check in go through the form.
            Session.Execute(oTools, "INSERT INTO DOC_INFO (DOC_NO, SHEET_NO, GENO_KEY, DOC_DESCRIPTION, INT_REV_NO, DOC_STATUS, FILE_ICONS, FILE_ID) VALUES ('D-" + iPartId + "', '1', 51, 'Spec', 0, 0, 'TXT', " + iFileId + ")",
                "INSERT INTO PART_DOCUMENTS (PART_ID, IDOC_ID, LINK_TYPE, DOC_REVNO) SELECT " + iPartId + ", IDOC_ID, 0, 0 FROM DOC_INFO WHERE DOC_NO = 'D-" + iPartId + "'");
            int iDocId = int.Parse(Value(oTools, "SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO = 'D-" + iPartId + "'"));
            using (var oUi = new Ui())
            {
                var oForm = Open(oTools, iPartId);
                FocusDocument(oForm, iDocId);
                Click(oForm, "tsmcheckOut_Click");
                Assert.Equal("admin", Value(oTools, "SELECT COUT_BY FROM DOC_INFO WHERE IDOC_ID = " + iDocId));
                // The working copy's path is the text after " is copied to " in the last message,
                // with the final period trimmed; for example, "... is copied to /tmp/a/spec.txt."
                // gives /tmp/a/spec.txt.
                string sCopy = oUi.Messages.Last().Split(new[] { " is copied to " }, StringSplitOptions.None)[1].TrimEnd('.');
                // Changing the copy before check in lets the end of the test tell the edited file
                // from the stored original.
                System.IO.File.WriteAllText(sCopy, "edited");
                FocusDocument(oForm, iDocId);
                Click(oForm, "tsmcheckIn_Click");
                Assert.Equal("The document D-" + iPartId + " is checked in.", oUi.Messages.Last());
                oForm.Close();
            }
            // COALESCE turns a null COUT_BY into an empty string, so a cleared checkout compares
            // equal whether it is stored as null or empty.
            Assert.Equal(string.Empty, Value(oTools, "SELECT COALESCE(COUT_BY, '') FROM DOC_INFO WHERE IDOC_ID = " + iDocId));
            string sBack = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "spec-" + iPartId + "-back.txt");
            // Copying the same file id back out shows that check in replaced the content stored
            // under that id.
            new FileManager.FileManager(ref oTools).Copy(iFileId, sBack, ref sErr);
            Assert.Equal("edited", System.IO.File.ReadAllText(sBack));
        }

        [Fact]
        public void AssociatedPartIsAddedAsSubstituteAndRemoved()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD14"), iOther = NewPart(oTools, "PD14");
            using (var oUi = new Ui())
            {
                oUi.Answer = Once<frmRelatedParts>(f =>
                {
                    // The dialog's results are set to a DataSet holding one row, the other part,
                    // and then the dialog is closed.
                    f.PropDsSearchResults = new DataSet();
                    f.PropDsSearchResults.Tables.Add(Rows(oTools, "SELECT PART_ID, PART_NO FROM PART_MASTER WHERE PART_ID = " + iOther));
                    f.Close();
                });
                var oForm = Open(oTools, iPartId);
                // Selecting the tab and pumping lets the associated-parts tree fill before its
                // nodes are read.
                Ui.Field<TabControl>(oForm, "tcPartDetails").SelectedTab = Ui.Field<TabPage>(oForm, "tpAssoParts");
                Ui.Pump();
                var oTree = Ui.Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlAP");
                // The second top node of the tree is focused, and the part added under it is
                // stored with ASSOC_TYPE 2.
                oTree.FocusedNode = oTree.Nodes[1];
                Click(oForm, "tsmAddAP_Click");
                Assert.Equal("2", Value(oTools, "SELECT ASSOC_TYPE FROM PART_ASSOCIATION WHERE ASSOC_PART_ID = " + iOther + " AND PART_ID = " + iPartId));
                // The added part is the first child of that node; removing it leaves the node
                // empty and the part with no association rows.
                oTree.FocusedNode = oTree.Nodes[1].Nodes[0];
                Click(oForm, "tsmRemoveAP_Click");
                Assert.Equal(0, oTree.Nodes[1].Nodes.Count);
                oForm.Close();
            }
            Assert.Equal("0", Value(oTools, "SELECT COUNT(*) FROM PART_ASSOCIATION WHERE PART_ID = " + iPartId));
        }

        private static DataTable Rows(Tools roTools, string rsSql)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            Assert.True(roTools.GetData(roTools.Native, new[] { rsSql }, ref oDs, ref sErr) == 1, sErr);
            DataTable oDt = oDs.Tables[0];
            // The table is detached because a DataTable can belong to only one DataSet; adding it
            // to another while still attached throws ArgumentException.
            oDs.Tables.Remove(oDt);
            return oDt;
        }

        /// <summary>Assigns the part a one-step workflow that waits for the user.</summary>
        private static void AssignWorkflow(Tools roTools, int riPartId, string rsLogin)
        {
            var oUsers = new DataSet();
            // One table with a single LOGIN_NAME column holds the one user to assign.
            oUsers.Tables.Add().Columns.Add("LOGIN_NAME");
            oUsers.Tables[0].Rows.Add(rsLogin);
            string sErr = string.Empty;
            // Assign must return 1. It is asked for the part under object type PRT, the type that
            // the WF_RUN queries of these tests look up.
            Assert.True(new Workflow.cWorkFlow(ref roTools).Assign(riPartId, "PRT", 0, -2, 0, 0, 10, 1, 0, oUsers, string.Empty, 0, ref sErr) == 1, sErr);
        }

        /// <summary>Answers a file dialog (the Mono dialog form of a FileDialog) with the file name.</summary>
        private static DialogResult? FileName(Form roForm, string rsFile)
        {
            if (roForm.GetType().Name != "DialogForm") return null;
            // The form's private owner field is the FileDialog that opened it, and the dialog's
            // private name box and button handler are reached by reflection in the same way.
            var oDialog = (FileDialog)roForm.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(roForm);
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oDialog)).Text = rsFile;
            // Runs the dialog's open/save button handler as a click would, so the file name is
            // taken as if typed and confirmed.
            typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oDialog, new object[] { null, EventArgs.Empty });
            return DialogResult.OK;
        }

        [Fact]
        public void RevisionHistoryListsTheRevisionsAndIsExportedToExcel()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD15");
            Session.Execute(oTools, "UPDATE PART_MASTER SET PART_STATUS = 2 WHERE PART_ID = " + iPartId);
            int iStatus = 0;
            string sComment = "Second revision", sErr = string.Empty;
            // The part is revised once through PartTools rather than the form, with a comment that
            // the export must carry.
            new Utilities.PartTools(ref oTools).ChangeStatusPart(iPartId, ref iStatus, Enumerators.Part_Actions.REVISE, ref sComment, ref sErr);
            string sFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "history-" + iPartId + ".xlsx");
            System.IO.File.Delete(sFile); // part ids repeat on a new database: the dialog would ask to overwrite an earlier run's file
            using (var oUi = new Ui { Answer = f => FileName(f, sFile) })
            {
                var oForm = Open(oTools, iPartId);
                Click(oForm, "navBarItem24_LinkClicked");
                var oTree = Ui.Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlPartMasterRev");
                // Newest first: the revision B made above, then the first revision A.
                Assert.Equal(new object[] { "B", "A" }, new[] { oTree.Nodes[0].GetValue(1), oTree.Nodes[1].GetValue(1) });
                Click(oForm, "btnExport_Click");
                oForm.Close();
            }
            using (var oBook = NPOI.SS.UserModel.WorkbookFactory.Create(sFile))
            {
                // Cell 1 of the header row is Revision, and cell 6 of the first data row, revision
                // B, holds its comment.
                Assert.Equal("Revision", oBook.GetSheetAt(0).GetRow(0).GetCell(1).StringCellValue);
                Assert.Equal("Second revision", oBook.GetSheetAt(0).GetRow(1).GetCell(6).StringCellValue);
            }
        }

        [Fact]
        public void TemplatesAndExportAreWrittenToExcel()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD17");
            string sFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pd17-" + iPartId);
            // The folder is made anew and empty, so each File.Exists below can only find a file
            // this run wrote.
            if (System.IO.Directory.Exists(sFolder)) System.IO.Directory.Delete(sFolder, true);
            System.IO.Directory.CreateDirectory(sFolder);
            using (var oUi = new Ui())
            {
                var oChooser = Once<PartMasterUI.frmPartTemplateColumnChooser>(f => Ui.Field<Button>(f, "btnOk").PerformClick());
                string sNext = null;
                // sNext is read when a file dialog appears, not when the lambda is made, so each
                // click below saves to the path set just before it.
                oUi.Answer = f => oChooser(f) ?? FileName(f, sNext);
                var oForm = Open(oTools, iPartId);
                // Two template generators and the export each save one workbook, named after its
                // handler.
                foreach (string sHandler in new[] { "nbiTemplateGen_LinkClicked", "nbiGenattributeTemplate_LinkClicked", "btnExportToExcel_Click" })
                {
                    sNext = System.IO.Path.Combine(sFolder, sHandler + ".xlsx");
                    Click(oForm, sHandler);
                    Assert.True(System.IO.File.Exists(sNext), sHandler + ": " + string.Join(" | ", oUi.Messages));
                }
                oForm.Close();
            }
            using (var oBook = NPOI.SS.UserModel.WorkbookFactory.Create(System.IO.Path.Combine(sFolder, "nbiGenattributeTemplate_LinkClicked.xlsx")))
            {
                // The attribute template's header row starts with Part Number*, and its first data
                // row has P1 in cell 1.
                Assert.Equal("Part Number*", oBook.GetSheetAt(0).GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal("P1", oBook.GetSheetAt(0).GetRow(1).GetCell(1).StringCellValue);
            }
        }

        [Fact]
        public void ImportsOpenAndHelpIsAskedOfTheShell()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD16");
            var oOpened = new System.Collections.Generic.List<string>();
            string sAsked = null;
            // Records the request that the form raises through HostRequest; the help link must
            // raise ShowHelp.
            oTools.HostRequest += (s, e) => sAsked = e.Request;
            using (var oUi = new Ui())
            {
                oUi.Answer = f =>
                {
                    // Both import forms are cancelled at once and their type names recorded, so
                    // the order in which they opened can be checked.
                    if (!(f is frmBulkImport) && !(f is PartMasterUI.frmPartAttributeImport)) return null;
                    oOpened.Add(f.GetType().Name);
                    return DialogResult.Cancel;
                };
                var oForm = Open(oTools, iPartId);
                Click(oForm, "nbiBulkImport_LinkClicked");
                Click(oForm, "nbiPartAttributeImport_LinkClicked");
                Click(oForm, "nbiHelp_LinkClicked");
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
            Assert.Equal(new[] { "frmBulkImport", "frmPartAttributeImport" }, oOpened);
            Assert.Equal("ShowHelp", sAsked);
        }

        /// <summary>
        /// The order here is the order of EnabledActions' output, so every expected string below
        /// lists names in this order.
        /// </summary>
        private static readonly string[] aActions = { "nbiApprove", "nbiRelease", "nbiRevise", "nbiFTRevise", "nbiObsolate", "nbiRevoke", "nbiDelete", "nbiReplace" };

        private static string EnabledActions(Form roForm)
        {
            // Joins the names of the enabled items with single spaces; for status 3 only nbiRevoke
            // is enabled, which gives just nbiRevoke, and no enabled item gives an empty string.
            return string.Join(" ", aActions.Where(a => Ui.Field<DevExpress.XtraNavBar.NavBarItem>(roForm, a).Enabled));
        }

        [Fact]
        public void EachStatusOffersTheActionsItsRulesAllow()
        {
            Tools oTools = Session.SignIn();
            var oCases = new[]
            {
                new[] { "PART_STATUS = 0", "nbiApprove nbiDelete nbiReplace" },
                new[] { "PART_STATUS = 1", "nbiRelease nbiObsolate nbiRevoke" },
                new[] { "PART_STATUS = 2", "nbiRevise nbiFTRevise nbiObsolate" },
                new[] { "PART_STATUS = 3", "nbiRevoke" },
                new[] { "PART_STATUS = 0, INT_REV_NO = 1, IS_UNDER_REV = 1", "nbiApprove nbiRevoke nbiDelete nbiReplace" }
            };
            using (var oUi = new Ui { Answer = Comment })
            {
                foreach (string[] aCase in oCases)
                {
                    // A new part for each case keeps one case's status from carrying into the
                    // next.
                    int iPartId = NewPart(oTools, "PDS");
                    // Each case's SET clause is applied before Open, so the form loads the part in
                    // that state.
                    Session.Execute(oTools, "UPDATE PART_MASTER SET " + aCase[0] + " WHERE PART_ID = " + iPartId);
                    var oForm = Open(oTools, iPartId);
                    Assert.Equal(aCase[1], EnabledActions(oForm));
                    oForm.Close();
                }
                // The rules hold in the actions themselves: an approved part is not revised.
                int iApproved = NewPart(oTools, "PDS");
                Session.Execute(oTools, "UPDATE PART_MASTER SET PART_STATUS = 1 WHERE PART_ID = " + iApproved);
                var oApproved = Open(oTools, iApproved);
                // The handler runs even though the item is disabled, because Click invokes it
                // directly.
                Click(oApproved, "nbiRevise_LinkClicked");
                Assert.EndsWith("only a released part can be revised.", oUi.Messages.Last());
                oApproved.Close();
                // The refused revise leaves the part at status 1 and revision 0.
                Assert.Equal("1/0", Status(oTools, iApproved));
            }
        }

        [Fact]
        public void ReadOnlyUserIsOfferedNoChangeAndIsRefusedThem()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PDR");
            // The clerk signs in separately, while the part was made in the admin session.
            Tools oClerk = Session.SignIn("clerk");
            using (var oUi = new Ui { Answer = Comment })
            {
                var oForm = Open(oClerk, iPartId);
                Assert.Equal(string.Empty, EnabledActions(oForm));
                // The clerk is offered nothing: no enabled action and a disabled OK button.
                Assert.False(Ui.Field<Button>(oForm, "btnOK").Enabled);
                Properties(oForm).Select("FIELD_NAME = 'PART_DESC'")[0]["VALUE"] = "Changed by clerk";
                // The handlers are called directly so that each must refuse on its own, even
                // though the controls are disabled.
                Click(oForm, "btnOk_Click");
                Click(oForm, "nbiDelete_LinkClicked");
                Click(oForm, "nbiApprove_LinkClicked");
                // Delete and approve each ask for confirmation first and then refuse, which gives
                // five messages in this order.
                Assert.Equal(new[] { "The part cannot be changed: it is not in work, it is locked or extended, or you do not have the right to edit it.",
                    "Are you sure you want to delete this part?", "You do not have permission to delete this part.",
                    "Are you sure you want to approve this part?", "You do not have the Administrator right on this genealogy." }, oUi.Messages);
                oForm.Close();
            }
            // Status 0/0 and the description that NewPart gave, Part followed by the number, show
            // that none of the clerk's attempts changed the part.
            Assert.Equal("0/0 Part " + Value(oTools, "SELECT PART_NO FROM PART_MASTER WHERE PART_ID = " + iPartId),
                Status(oTools, iPartId) + " " + Value(oTools, "SELECT PART_DESC FROM PART_MASTER WHERE PART_ID = " + iPartId));
        }

        [Fact]
        public void RejectTakesThePartOutOfItsWorkflow()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD3R");
            using (var oUi = new Ui { Answer = Comment })
            {
                var oForm = Open(oTools, iPartId);
                // Not at a stage of the part's workflow (it has none yet), the user is refused.
                Click(oForm, "nbiReject_LinkClicked");
                Assert.Equal("Failed to approve or reject the part. You are not in an active stage of the workflow.", oUi.Messages.Last());
                // Once a one-step workflow waiting for admin is assigned, the same click rejects
                // the part.
                AssignWorkflow(oTools, iPartId, "admin");
                Click(oForm, "nbiReject_LinkClicked");
                Assert.EndsWith(" is rejected.", oUi.Messages.Last());
                oForm.Close();
            }
            // REJECTED_BY holds admin and the subquery counts no WF_RUN rows left for the part,
            // which gives admin/0.
            Assert.Equal("admin/0", Value(oTools, "SELECT REJECTED_BY || '/' || (SELECT COUNT(*) FROM WF_RUN WHERE OBJECT_TYPE = 'PRT' AND OBJECT_ID = "
                + iPartId + ") FROM PART_MASTER WHERE PART_ID = " + iPartId));
        }

        [Fact]
        public void DocumentWorkflowIsAssignedAndAGenealogyIsReserved()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD12W");
            // IS_DESIGN_DRIVEN is set to 0, and a document without a file is linked to the part
            // directly.
            Session.Execute(oTools, "UPDATE PART_MASTER SET IS_DESIGN_DRIVEN = 0 WHERE PART_ID = " + iPartId,
                "INSERT INTO DOC_INFO (DOC_NO, SHEET_NO, GENO_KEY, DOC_DESCRIPTION, INT_REV_NO, DOC_STATUS) VALUES ('W-" + iPartId + "', '1', 51, 'Spec', 0, 0)",
                "INSERT INTO PART_DOCUMENTS (PART_ID, IDOC_ID, LINK_TYPE, DOC_REVNO) SELECT " + iPartId + ", IDOC_ID, 0, 0 FROM DOC_INFO WHERE DOC_NO = 'W-" + iPartId + "'");
            int iDocId = int.Parse(Value(oTools, "SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO = 'W-" + iPartId + "'"));
            var oReserve = Once<Document.frmDocGenealogy>(f =>
            {
                // Checks the children of the first root whose text starts with SPEC, unchecks the
                // rest, and then confirms.
                foreach (TreeNode oNode in Ui.Field<TreeView>(f, "tvGenealogy").Nodes[0].Nodes) oNode.Checked = oNode.Text.StartsWith("SPEC");
                Ui.Field<Button>(f, "btnOK").PerformClick();
            });
            // The pick list gets the PART-APPROVAL team, and the genealogy dialog is answered once
            // by oReserve.
            using (var oUi = new Ui { Answer = f => Pick(f, "WF_TEAM_NAME", "PART-APPROVAL") ?? oReserve(f) })
            {
                var oForm = Open(oTools, iPartId);
                FocusDocument(oForm, iDocId);
                Click(oForm, "cmnuiassignWorkflow_Click");
                // The routing history of the document's run must show it sent to clerk.
                Assert.Equal("clerk", Value(oTools, "SELECT H.SENT_TO FROM WF_RUN R JOIN WF_RUN_ROUTING_HISTORY H ON H.RUN_ID = R.RUN_ID WHERE R.OBJECT_TYPE = 'DOC' AND R.OBJECT_ID = " + iDocId));
                Click(oForm, "cmnuiflushWorkflow_Click");
                Assert.Equal("0", Value(oTools, "SELECT COUNT(*) FROM WF_RUN WHERE OBJECT_TYPE = 'DOC' AND OBJECT_ID = " + iDocId));

                // A focused row handle of -1 leaves no document selected when reserving.
                Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(oForm, "gvLink").FocusedRowHandle = -1;
                Click(oForm, "tsmReserveGeno_Click");
                // Exactly one grid row must show the reserved DOCS/SPEC genealogy with
                // RESERVE_TYPE R.
                Assert.Single(Ui.Rows(Ui.Field<object>(oForm, "gcDocuments")).Select("GENEALOGY_STRING_DESC = 'DOCS/SPEC' AND RESERVE_TYPE = 'R'"));
                oForm.Close();
            }
        }

        [Fact]
        public void UserTheWorkflowWaitsForForwardsThePart()
        {
            Tools oTools = Session.SignIn();
            int iPartId = NewPart(oTools, "PD10F");
            // The workflow waits for clerk, so the clerk's session is the one that opens the form
            // and forwards.
            AssignWorkflow(oTools, iPartId, "clerk");
            Tools oClerk = Session.SignIn("clerk");
            using (var oUi = new Ui())
            {
                oUi.Answer = f =>
                {
                    // Every form not titled Comments goes to Pick, which picks admin on the pick
                    // list and returns null for other forms.
                    if (f.Text != "Comments") return Pick(f, "LOGIN_NAME", "admin");
                    // The comments form must hold exactly one TextBox; Single throws otherwise.
                    f.Controls.OfType<TextBox>().Single().Text = "For your information";
                    return DialogResult.OK;
                };
                var oForm = Open(oClerk, iPartId);
                Click(oForm, "nbiForward_LinkClicked");
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                oForm.Close();
            }
            // The forward must appear as a routing history row sent by clerk to admin with
            // ROUTE_SUB_TYPE 0.
            Assert.Equal("clerk", Value(oTools, "SELECT H.SENT_BY FROM WF_RUN R JOIN WF_RUN_ROUTING_HISTORY H ON H.RUN_ID = R.RUN_ID"
                + " WHERE R.OBJECT_TYPE = 'PRT' AND R.OBJECT_ID = " + iPartId + " AND H.SENT_TO = 'admin' AND H.ROUTE_SUB_TYPE = 0"));
        }
    }
}
