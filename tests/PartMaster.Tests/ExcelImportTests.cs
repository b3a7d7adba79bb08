/*
 * Tests drive the part bulk import and the attribute import through the forms' own private
 * handlers, called by reflection, on a fresh .xls sheet that NPOI writes into the temp folder for
 * each test. Each test signs in with Session, opens the screen, and sets a callback on Ui that
 * receives the forms as they come up. ImportSheet and ImportAttributes build such callbacks: they
 * queue clicks with BeginInvoke, so the clicks run inside the modal check's own message loop. The
 * static oCheckFailure carries an exception from inside a check callback out to RunCheck, which
 * rethrows it. Assertions then read form fields, the message texts Ui collected, and database rows
 * fetched through Query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Shared;
using Xunit;

namespace PartMaster.Tests
{
    /// <summary>
    /// The Excel import screens: bulk import of parts (frmBulkImport, frmExcelPartEdit, opened from the shell's menu and
    /// from Part Details) and the attribute import (frmPartAttributeImport), on .xls sheets made for each test.
    /// </summary>
    public class ExcelImportTests
    {
        #region Helpers

        /// <summary>
        /// Twelve captions. The first eight take the eight values of PartRow in order, and the last
        /// four take the document values DocRow appends. Index 8, "Document Genealogy:*", is where
        /// PickAndLink splits part columns from document columns.
        /// </summary>
        private static readonly string[] aPartHeaders =
        {
            "Part Sl No:*", "Part Genealogy:*", "Part Number:*", "Part Description:*", "Plant:*", "Revision Series:*", "UOM:*", "Part Type:*",
            "Document Genealogy:*", "Document Number:*", "Document Revision Number:*", "File Path:*"
        };

        private static string Unique(string rsPrefix)
        {
            // Adds the first 8 hex digits of a new GUID in upper case, e.g. "XB" gives
            // "XB3F2A9C01". Prefix queries such as LIKE $1 || '%' then match only this run's rows.
            return rsPrefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        /// <summary>An .xls file with one sheet: the headers, then the rows (null leaves a cell empty).</summary>
        private static string Sheet(string[] raHeaders, params string[][] raRows)
        {
            string sFile = Path.Combine(Path.GetTempPath(), Unique("xl") + ".xls");
            var oBook = new HSSFWorkbook();
            ISheet oSheet = oBook.CreateSheet("Parts");
            // The header array becomes sheet row 0, so data row i of raRows lands on sheet row i +
            // 1.
            var aRows = new[] { raHeaders }.Concat(raRows).ToArray();
            for (int r = 0; r < aRows.Length; r++)
            {
                IRow oRow = oSheet.CreateRow(r);
                // Only as many cells as the row has values are created, and a null value gets no
                // cell at all. PartRow(2, x, null) thus leaves Part Description missing. new
                // string[0] gives an empty row with no cells.
                for (int c = 0; c < aRows[r].Length; c++)
                    if (aRows[r][c] != null) oRow.CreateCell(c).SetCellValue(aRows[r][c]);
            }
            // Disposing the stream closes the file, so the form under test can open it afterwards.
            using (var oStream = new FileStream(sFile, FileMode.Create)) oBook.Write(oStream);
            return sFile;
        }

        /// <summary>A good part row of the part sheet: serial, PARTS/MECH, the number, a description, plant P1, A-F, Numbers, STD.</summary>
        private static string[] PartRow(int riSerial, string rsPartNo, string rsDesc = "Imported part")
        {
            // Has no document columns, so cells 8 to 11 of such a row are absent.
            return new[] { riSerial.ToString(), "PARTS/MECH", rsPartNo, rsDesc, "P1", "A-F", "Numbers", "STD" };
        }

        /// <summary>A part row with one document of DOCS/DRG: its number, revision and file.</summary>
        private static string[] DocRow(string[] raPart, string rsDocNo, string rsRevision, string rsFile)
        {
            // Puts the four document values at indexes 8 to 11, under the document captions.
            return raPart.Concat(new[] { "DOCS/DRG", rsDocNo, rsRevision, rsFile }).ToArray();
        }

        private static object Call(object roOwner, string rsMethod, params object[] raArgs)
        {
            // Finds public or private instance methods by name. An exception thrown by the invoked
            // method reaches the test wrapped in a TargetInvocationException.
            MethodInfo oMethod = roOwner.GetType().GetMethod(rsMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return oMethod.Invoke(roOwner, raArgs);
        }

        private static void Click(object roOwner, string rsHandler)
        {
            // Calls an event handler the way WinForms would, with a null sender and empty event
            // args.
            Call(roOwner, rsHandler, null, EventArgs.Empty);
        }

        /// <summary>Picks the sheet in the bulk import as Browse does after the file dialog, splits it at the first document column and links by caption.</summary>
        private static void PickAndLink(Form roBulk, string rsFile)
        {
            // Loads the sheet into the form's dataset. It must return true before the column list
            // and the links can be used.
            Assert.True((bool)Call(roBulk, "InitializeExcelClone", rsFile));
            Ui.Field<TextBox>(roBulk, "txtExcelFilePath").Text = rsFile;
            // Selects the "Document Genealogy:*" caption as the first document column. The saved
            // link then records DOC_START_COL 8.
            Ui.Field<ComboBox>(roBulk, "cboExcelColumns").SelectedIndex = 8;
            Click(roBulk, "btnAutoLink_Click");
        }

        /// <summary>
        /// Written only by ImportSheet's roChecked wrapper, and reset and read by RunCheck. It is
        /// static because the wrapper runs later, on the form's message loop, not on the test's
        /// call path.
        /// </summary>
        private static Exception oCheckFailure;

        /// <summary>
        /// Answers the import screens as a user: a bulk import shown as a dialog picks and links rsFile and opens the check
        /// (Import...); the check validates (Import). When roChecked is given, it gets the check once its validation is done
        /// without handing the rows over (what it fails on goes to oCheckFailure), and the check is closed.
        /// </summary>
        private static Func<Form, DialogResult?> ImportSheet(string rsFile, Action<Form> roChecked = null)
        {
            // The callback is called again and again for the same forms. Add returns false after
            // the first time, so each form is started only once.
            var oStarted = new HashSet<Form>();
            // Makes roChecked run at most once, even though the check keeps being offered to the
            // callback.
            bool bChecked = false;
            return f =>
            {
                if (f is frmBulkImport && oStarted.Add(f))
                    f.BeginInvoke((Action)(() =>
                    {
                        PickAndLink(f, rsFile);
                        // Returns only after the modal check has closed. The bulk form is then
                        // closed unless the import already closed it.
                        Click(f, "btnImportToWrench_Click");
                        if (f.Visible) f.Close();
                    }));
                else if (f is frmExcelPartEdit && oStarted.Add(f))
                    f.BeginInvoke((Action)(() => Click(f, "btnImportToWbs_Click")));
                else if (f is frmExcelPartEdit && roChecked != null && !bChecked && Ui.Field<System.Threading.Thread>(f, "oValidateThread") == null
                         && Ui.Field<Label>(f, "lblErrors").Text.Length > 0)
                {
                    bChecked = true;
                    f.BeginInvoke((Action)(() =>
                    {
                        try { roChecked(f); }
                        catch (Exception ex) { oCheckFailure = ex; }
                        // Closing without a click on Import ends the check, so no rows are handed
                        // back to the bulk import.
                        f.Close();
                    }));
                }
                return null;
            };
        }

        /// <summary>
        /// Static across all tests, so each file dialog form gets its file name and click only
        /// once, however often it is offered.
        /// </summary>
        private static readonly HashSet<Form> oAnsweredDialogs = new HashSet<Form>();

        /// <summary>
        /// Answers a file dialog (the Mono dialog form of a FileDialog) with the file name, as the user types it and clicks
        /// Open / Save; the click runs after the tick, so a question it asks (overwrite?) is answered in turn.
        /// </summary>
        private static DialogResult? FileName(Form roForm, string rsFile)
        {
            // Only the file dialog's form type is handled. Every other form returns null, which
            // lets `FileName(f, s) ?? other(f)` pass the form on.
            if (roForm.GetType().Name != "DialogForm" || !oAnsweredDialogs.Add(roForm)) return null;
            // The private "owner" field leads back to the FileDialog that shows this form. Its
            // private file name box takes the text as if typed.
            var oDialog = (FileDialog)roForm.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(roForm);
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oDialog)).Text = rsFile;
            // Queued so it runs after this answer returns. A question the Open/Save click raises,
            // such as overwrite, is then answered by a later call.
            roForm.BeginInvoke((Action)(() => typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oDialog, new object[] { null, EventArgs.Empty })));
            return null;
        }

        private static DataTable Query(Tools roTools, string rsSql, params object[] raValues)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            // Any result other than 1 fails the test, with the error text as the message. $1, $2 …
            // take raValues in order.
            Assert.True(roTools.Query(rsSql, ref oDs, ref sErr, raValues) == 1, sErr);
            return oDs.Tables[0];
        }

        /// <summary>Parts of PARTS/MECH in plant P1, as New Part leaves them; their PART_IDs.</summary>
        private static int[] Parts(Tools roTools, params string[] raPartNos)
        {
            // Each part gets a PART_MASTER row and a PLANT_OBJECTS row, object type 2 in plant 1.
            // The attribute tests rely on the plant row for their plant "P1" rows to pass.
            foreach (string sPartNo in raPartNos)
                Session.Execute(roTools, "INSERT INTO PART_MASTER (PART_NO, PART_DESC, GENO_KEY, PART_TYPE_ID, UOM_CODE, REV_SERIES_ID, INT_REV_NO, PART_STATUS, CREATED_BY, CREATED_ON) VALUES ('"
                    + sPartNo + "', 'Part " + sPartNo + "', 9, 1, 'NOS', 1, 0, 0, 'admin', GETDATE())",
                    "INSERT INTO PLANT_OBJECTS (OBJECT_ID, OBJECT_TYPE, PLANT_ID, OPERATION_TYPE) SELECT PART_ID, 2, 1, 1 FROM PART_MASTER WHERE PART_NO = '" + sPartNo + "'");
            // Ids come back in the order the numbers were given, so aIds[0] is the first part.
            return raPartNos.Select(n => Convert.ToInt32(Query(roTools, "SELECT part_id FROM part_master WHERE part_no = $1", n).Rows[0][0])).ToArray();
        }

        private static readonly string[] aAttributeHeaders = { "Part Number*", "Plant*", "RoHS" };

        /// <summary>The attribute import as Part Details' entry opens it, with rsFile picked as Browse does after the file dialog.</summary>
        private static Form OpenAttributeImport(Tools roTools, string rsFile)
        {
            var oForm = new PartMasterUI.frmPartAttributeImport(ref roTools);
            oForm.Show();
            // Lets the form finish loading before the sheet is read into it.
            Ui.Pump();
            Assert.True((bool)Call(oForm, "InitializeAttributeExcelClone", rsFile));
            Ui.Field<TextBox>(oForm, "txtpath").Text = rsFile;
            return oForm;
        }

        /// <summary>Answers the check of an attribute import: Import once.</summary>
        private static Func<Form, DialogResult?> ImportAttributes()
        {
            var oStarted = new HashSet<Form>();
            return f =>
            {
                // Only the first sighting clicks Import. The form is closed afterwards if it is
                // still open.
                if (f is frmExcelPartEdit && oStarted.Add(f))
                    f.BeginInvoke((Action)(() => { Click(f, "btnImportToWbs_Click"); if (f.Visible) f.Close(); }));
                return null;
            };
        }

        /// <summary>The bulk import as the shell's menu entry makes it (parts it validates are imported by the shell), shown.</summary>
        private static Form OpenBulkFromShell(Tools roTools)
        {
            // The shell is built but never shown.
            var oShell = new PartMasterApp.frmShell(roTools);
            // The shell's window exists (hidden): the status messages of the check's worker reach it through BeginInvoke.
            IntPtr hShell = oShell.Handle;
            var oBulk = (Form)Call(oShell, "OpenBulkImport");
            // The bulk form owns the hidden shell from here on: the shell is disposed when the
            // bulk form closes.
            oBulk.FormClosed += (s, e) => oShell.Dispose();
            oBulk.Show();
            Ui.Pump();
            return oBulk;
        }

        /// <summary>Picks and links rsFile in the bulk import, opens the check (Import...) and closes the bulk import; what the check's answer failed on is thrown.</summary>
        private static void RunCheck(Form roBulk, string rsFile)
        {
            // Cleared so that a failure left by an earlier test is not reported here.
            oCheckFailure = null;
            PickAndLink(roBulk, rsFile);
            Click(roBulk, "btnImportToWrench_Click");
            if (roBulk.Visible) roBulk.Close();
            // The check's failure is wrapped so the test fails with it as the inner exception.
            if (oCheckFailure != null) throw new Exception("The check failed", oCheckFailure);
        }

        #endregion

        [Fact]
        public void PickingASheetShowsItsColumnsForLinking()
        {
            Tools oTools = Session.SignIn();
            string sFile = Sheet(aPartHeaders, PartRow(1, Unique("XB")), PartRow(2, Unique("XB")));
            using (var oUi = new Ui())
            {
                Form oBulk = OpenBulkFromShell(oTools);
                oUi.Answer = f => FileName(f, sFile);
                // Runs the real Browse handler. FileName answers the dialog that it opens.
                Click(oBulk, "btnSelectXLSfile_Click");
                Ui.Pump();
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                Assert.Equal(sFile, Ui.Field<TextBox>(oBulk, "txtExcelFilePath").Text);
                // The column list holds the sheet's captions in sheet order. The two data rows
                // show up as two rows in EXCEL_SHEET.
                Assert.Equal(aPartHeaders, Ui.Field<ComboBox>(oBulk, "cboExcelColumns").Items.Cast<string>().ToArray());
                Assert.Equal(2, Ui.Field<DataSet>(oBulk, "oDsExcelClone").Tables["EXCEL_SHEET"].Rows.Count);
                oBulk.Close();
            }
        }

        [Fact]
        public void AColumnMappingIsSavedLoadedAndDeleted()
        {
            Tools oTools = Session.SignIn();
            string sLink = Unique("LINK-");
            string sFile = Sheet(aPartHeaders, PartRow(1, Unique("XL")));
            using (var oUi = new Ui())
            {
                Form oBulk = OpenBulkFromShell(oTools);
                PickAndLink(oBulk, sFile);
                Ui.Field<TextBox>(oBulk, "txtLinkName").Text = sLink;
                Click(oBulk, "btnSaveLink_Click");
                DataTable oDetails = Query(oTools, "SELECT D.wrench_field, D.excel_column, D.type, H.doc_start_col FROM part_import_link_hdr H JOIN part_import_link_dtl D ON D.link_id = H.link_id WHERE H.link_name = $1", sLink);
                // One detail row for each of the twelve captions. The link of PART_NO\W is 3, one
                // more than the zero-based index 2 of "Part Number:*".
                Assert.Equal(12, oDetails.Rows.Count);
                Assert.Equal(3, oDetails.Select("WRENCH_FIELD = 'PART_NO\\W'")[0]["EXCEL_COLUMN"]);
                Assert.Equal(8, oDetails.Rows[0]["DOC_START_COL"]);
                oBulk.Close();

                // A new import of the same layout takes the saved links back.
                oBulk = OpenBulkFromShell(oTools);
                Assert.True((bool)Call(oBulk, "InitializeExcelClone", sFile));
                var oLinks = Ui.Field<ComboBox>(oBulk, "cboLinksSaved");
                // The saved links are DataRowView items, so the one named sLink is found by its
                // LINK_NAME column.
                oLinks.SelectedIndex = oLinks.Items.Cast<DataRowView>().ToList().FindIndex(r => r["LINK_NAME"].ToString() == sLink);
                Click(oBulk, "btnLinkLoad_Click");
                DataTable oFields = Ui.Field<DataSet>(oBulk, "oDsExcelClone").Tables["WRENCH_PART_TABLE"];
                Assert.Equal(3, oFields.Rows.Find("PART_NO\\W")["LINK"]);
                // Loading restores both the field links and the split at column 8.
                Assert.Equal(8, Ui.Field<ComboBox>(oBulk, "cboExcelColumns").SelectedIndex);

                Click(oBulk, "btnLinkDelete_Click");
                Assert.Equal(0, Query(oTools, "SELECT 1 FROM part_import_link_hdr WHERE link_name = $1", sLink).Rows.Count);
                // Saving, loading and deleting report no message containing "fail".
                Assert.True(oUi.Messages.All(m => !m.Contains("fail")), string.Join(" | ", oUi.Messages));
                oBulk.Close();
            }
        }

        [Fact]
        public void ValidatedRowsImportAsPartsFromPartDetails()
        {
            Tools oTools = Session.SignIn();
            string sPrefix = Unique("XP");
            string sDocFile = Path.Combine(Path.GetTempPath(), sPrefix + ".txt");
            File.WriteAllText(sDocFile, "drawing " + sPrefix);
            // Three rows. The first carries a drawing at revision "2" whose file is a temp text
            // file. The third has an apostrophe in its description, and that text must reach the
            // database unchanged.
            string sFile = Sheet(aPartHeaders, DocRow(PartRow(1, sPrefix + "-1"), sPrefix + "-DRG", "2", sDocFile), PartRow(2, sPrefix + "-2"), PartRow(3, sPrefix + "-3", "O'Neil bracket"));
            // The part that Part Details opens on. Its entry point starts the bulk import.
            Session.Execute(oTools, "INSERT INTO PART_MASTER (PART_NO, PART_DESC, GENO_KEY, PART_TYPE_ID, UOM_CODE, REV_SERIES_ID, INT_REV_NO, PART_STATUS, CREATED_BY, CREATED_ON) VALUES ('" + sPrefix + "-D', 'Details part', 9, 1, 'NOS', 1, 0, 0, 'admin', GETDATE())");
            int iPartId = Convert.ToInt32(Query(oTools, "SELECT part_id FROM part_master WHERE part_no = $1", sPrefix + "-D").Rows[0][0]);
            using (var oUi = new Ui())
            {
                var oDetails = new frmPartDetails(iPartId, ref oTools);
                oDetails.Show();
                Ui.Pump();
                // The first check is not imported (No): the user checks again, then imports.
                Func<Form, DialogResult?> oImport = ImportSheet(sFile);
                int iChecks = 0;
                oUi.Answer = f =>
                {
                    // First sighting of the check: the question after the first validation is
                    // answered No. ImportSheet's first-sighting click still starts that
                    // validation.
                    if (f is frmExcelPartEdit && iChecks == 0)
                    {
                        iChecks = 1;
                        oUi.MessageAnswer = DialogResult.No;
                    }
                    else if (f is frmExcelPartEdit && iChecks == 1 && Ui.Field<Label>(f, "lblErrors").Text == "Validation Success, 0 Errors")
                    {
                        iChecks = 2;
                        oUi.MessageAnswer = DialogResult.Yes;
                        f.BeginInvoke((Action)(() => Click(f, "btnImportToWbs_Click")));
                    }
                    return oImport(f);
                };
                Call(oDetails, "nbiBulkImport_LinkClicked", null, null);
                // Part Details reports the counts: three parts from the three rows, and the one
                // document from the first row.
                Assert.Contains("3 part(s) and 1 document(s) are imported.", oUi.Messages);
                oDetails.Close();
            }
            // The document keeps the sheet's revision and its file in the document folder.
            DataTable oDoc = Query(oTools, "SELECT D.int_rev_no, F.file_path FROM doc_info D JOIN file_store F ON F.file_id = D.file_id WHERE D.doc_no = $1", sPrefix + "-DRG");
            Assert.Equal(2, oDoc.Rows[0]["INT_REV_NO"]);
            // FILE_PATH is relative to the document folder. The stored copy keeps the exact text
            // written to the temp file.
            Assert.Equal("drawing " + sPrefix, File.ReadAllText(Path.Combine(FileManager.FileManager.DocumentFolder(oTools), oDoc.Rows[0]["FILE_PATH"].ToString())));
            DataTable oParts = Query(oTools, "SELECT P.part_no, P.part_desc, P.geno_key, P.uom_code, P.part_status, PO.plant_id, R.revision_no FROM part_master P"
                + " JOIN plant_objects PO ON PO.object_id = P.part_id AND PO.object_type = 2 JOIN part_master_rev R ON R.part_id = P.part_id"
                + " WHERE P.part_no LIKE $1 || '-_' AND P.part_no <> $1 || '-D' ORDER BY P.part_no", sPrefix);
            Assert.Equal(new object[] { sPrefix + "-1", sPrefix + "-2", sPrefix + "-3" }, oParts.Rows.Cast<DataRow>().Select(r => r["PART_NO"]).ToArray());
            Assert.Equal("O'Neil bracket", oParts.Rows[2]["PART_DESC"]);
            // Each imported part ends up with genealogy key 9, NOS, status 0, plant 1 and revision
            // "A". The first four values are the same as those Parts and the -D insert write by
            // hand.
            Assert.All(oParts.Rows.Cast<DataRow>(), r => Assert.Equal(new object[] { 9, "NOS", 0, 1, "A" }, new[] { r["GENO_KEY"], r["UOM_CODE"], r["PART_STATUS"], r["PLANT_ID"], r["REVISION_NO"] }));
        }

        [Fact]
        public void ARowMissingAMandatoryValueShowsOneErrorOnThatRow()
        {
            Tools oTools = Session.SignIn();
            string sPrefix = Unique("XE");
            // Row 4 has no description, and only row 1 has a document.
            string sFile = Sheet(aPartHeaders, DocRow(PartRow(1, sPrefix + "-1"), sPrefix + "-DRG", "0", Path.GetTempFileName()), PartRow(2, sPrefix + "-2"), PartRow(3, sPrefix + "-3"), PartRow(4, sPrefix + "-4", null));
            string sLabel = null;
            DataTable oRows = null, oDocs = null;
            using (var oUi = new Ui())
            {
                Form oBulk = OpenBulkFromShell(oTools);
                oUi.Answer = ImportSheet(sFile, f =>
                {
                    // Validating again without a click on a part between.
                    Click(f, "btnImportToWbs_Click");
                    // Waits for at most 100 pumps until the label has text again.
                    for (int i = 0; i < 100 && Ui.Field<Label>(f, "lblErrors").Text.Length == 0; i++) Ui.Pump(100);
                    sLabel = Ui.Field<Label>(f, "lblErrors").Text;
                    oRows = Ui.Rows(Ui.Field<object>(f, "xtlTasks"));
                    oDocs = Ui.Rows(Ui.Field<object>(f, "xtlDocs"));
                });
                RunCheck(oBulk, sFile);
            }
            Assert.Equal("Please correct the rows having errors with them [1 rows].", sLabel);
            // Only the fourth row carries an error. The document grid holds the single document of
            // row 1.
            Assert.Equal(new[] { "", "", "", "Part Description cannot be empty;" }, oRows.Rows.Cast<DataRow>().Select(r => r["IS_ERROR"].ToString()).ToArray());
            Assert.Equal(sPrefix + "-DRG", oDocs.Rows.Cast<DataRow>().Single()["DOCUMENT_NO\\W"]);
            // The check was closed without importing, so no part with this prefix exists.
            Assert.Equal(0, Query(oTools, "SELECT 1 FROM part_master WHERE part_no LIKE $1 || '%'", sPrefix).Rows.Count);
        }
        [Fact]
        public void TheResultsAreWrittenBackIntoTheSheet()
        {
            Tools oTools = Session.SignIn();
            string sPrefix = Unique("XW");
            string sFile = Sheet(aPartHeaders, PartRow(1, sPrefix + "-1"), PartRow(2, sPrefix + "-2", null));
            using (var oUi = new Ui())
            {
                // The check writes its rows back. The save dialog is answered with the sheet's own
                // path, and the overwrite question goes to Ui.
                Func<Form, DialogResult?> oImport = ImportSheet(sFile, f => Click(f, "btnWriteToExcel_Click"));
                // FileName returns null for every form except the file dialog, so the other forms
                // reach the import callback.
                oUi.Answer = f => FileName(f, sFile) ?? oImport(f);
                Form oBulk = OpenBulkFromShell(oTools);
                RunCheck(oBulk, sFile);
                Assert.Contains("Data saved to the Excel file successfully.", oUi.Messages);
            }
            // The written workbook has a sheet "Sheet1" and an added "Errors" column.
            ISheet oSheet = WorkbookFactory.Create(new MemoryStream(File.ReadAllBytes(sFile))).GetSheet("Sheet1");
            IRow oHeader = oSheet.GetRow(0);
            // Finds a column by its caption. A missing cell reads as "".
            Func<int, string, string> fCell = (r, h) => oSheet.GetRow(r).GetCell(oHeader.Cells.First(c => c.StringCellValue == h).ColumnIndex)?.ToString() ?? "";
            // LastRowNum is zero-based: 2 means the header plus two data rows.
            Assert.Equal(2, oSheet.LastRowNum);
            Assert.Equal(new[] { sPrefix + "-1", "" }, new[] { fCell(1, "Part Number:*"), fCell(1, "Errors") });
            Assert.Equal(new[] { sPrefix + "-2", "Part Description cannot be empty;" }, new[] { fCell(2, "Part Number:*"), fCell(2, "Errors") });
        }

        [Fact]
        public void AnImportScriptIsSavedAndCancelled()
        {
            Tools oTools = Session.SignIn();
            string sPartNo = Unique("XS");
            string sFile = Sheet(aPartHeaders, PartRow(1, sPartNo, null));
            int iImportId = -1;
            using (var oUi = new Ui())
            {
                oUi.Answer = ImportSheet(sFile, f =>
                {
                    Click(f, "btnSaveScript_Click");
                    iImportId = Ui.Field<int>(f, "iImportID");
                    // Uses the newest import id when the form's iImportID is not positive.
                    DataTable oScript = Query(oTools, "SELECT H.status, F.file_data FROM wbs_import_hdr H JOIN file_store F ON F.file_id = H.file_id WHERE H.import_id = $1", iImportId > 0 ? iImportId : Convert.ToInt32(Query(oTools, "SELECT max(import_id) FROM wbs_import_hdr").Rows[0][0]));
                    // A saved script has status 0, and its stored file holds the sheet's part
                    // number.
                    Assert.Equal(0, oScript.Rows[0]["STATUS"]);
                    Assert.Contains(sPartNo, System.Text.Encoding.UTF8.GetString((byte[])oScript.Rows[0]["FILE_DATA"]));
                    // Cancelling asks for confirmation first, as the expected messages below show,
                    // and then sets the status to 1.
                    Click(f, "btnCancelScript_Click");
                    iImportId = Ui.Field<int>(f, "iImportID");
                });
                Form oBulk = OpenBulkFromShell(oTools);
                RunCheck(oBulk, sFile);
                Assert.Equal(new[] { "Import script saved successfully.", "Are you sure you want to abort the current import script?", "Import script status updated successfully." },
                    oUi.Messages.ToArray());
            }
            Assert.Equal(1, Query(oTools, "SELECT status FROM wbs_import_hdr WHERE import_id = $1", iImportId).Rows[0][0]);
        }

        [Fact]
        public void PickingAnAttributeSheetLinksItsColumnsByCaption()
        {
            Tools oTools = Session.SignIn();
            // The third data row has no cells, so reading stops before P-3.
            string sFile = Sheet(aAttributeHeaders, new[] { "P-1", "P1", "Yes" }, new[] { "P-2", "P1", "No" }, new string[0], new[] { "P-3", "P1", "No" });
            using (var oUi = new Ui())
            {
                var oForm = new PartMasterUI.frmPartAttributeImport(ref oTools);
                oForm.Show();
                Ui.Pump();
                oUi.Answer = f => FileName(f, sFile);
                Click(oForm, "btnselectFile_Click");
                Ui.Pump();
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                Assert.Equal(sFile, Ui.Field<TextBox>(oForm, "txtpath").Text);
                DataSet oDs = Ui.Field<DataSet>(oForm, "oDsExcelAttributeClone");
                // Each target field is mapped to the sheet caption of the same meaning, found by
                // caption.
                Assert.Equal(new[] { "Part Number*", "Plant*", "RoHS" }, new[] { "OBJECT_ID", "PLANT_ID", "ROHS" }.Select(n => oDs.Tables["EXCEL_PART_ATTRIBUTES"].Select("FIELD_NAME = '" + n + "'")[0]["EXCEL_FIELD"]).ToArray());
                // The rows up to the first one without part and plant are imported.
                Assert.Equal(new[] { "P-1", "P-2" }, oDs.Tables["EXCEL_SHEET"].Rows.Cast<DataRow>().Select(r => r["Part Number*"].ToString()).ToArray());
                oForm.Close();
            }
        }

        [Fact]
        public void AnAttributeSheetUpdatesTheAttributesOfExistingParts()
        {
            Tools oTools = Session.SignIn();
            string sPrefix = Unique("XA");
            int[] aIds = Parts(oTools, sPrefix + "-1", sPrefix + "-2");
            // The first part starts with RoHS 'Old', so its row must be overwritten. The second
            // part has no row yet.
            Session.Execute(oTools, "INSERT INTO OBJECT_ATTRIBUTE_VALUES (OBJECT_ID, OBJECT_TYPE, OBJECT_REV_NO, PLANT_ID, ROHS) VALUES (" + aIds[0] + ", 2, 0, 1, 'Old')");
            string sFile = Sheet(aAttributeHeaders, new[] { sPrefix + "-1", "P1", "Yes" }, new[] { sPrefix + "-2", "P1", "No" });
            using (var oUi = new Ui())
            {
                oUi.Answer = ImportAttributes();
                Form oForm = OpenAttributeImport(oTools, sFile);
                Click(oForm, "btnImport_Click");
                // One question after validation and one confirmation after import, and no other
                // messages.
                Assert.Equal(new[] { "Validation completed successfully. Do you want to import the part attributes now?", "Part attributes imported successfully." }, oUi.Messages.ToArray());
            }
            DataTable oValues = Query(oTools, "SELECT object_id, rohs FROM object_attribute_values WHERE object_id = ANY($1) AND object_type = 2 AND object_rev_no = 0 AND plant_id = 1 ORDER BY object_id", aIds);
            Assert.Equal(new object[] { "Yes", "No" }, oValues.Rows.Cast<DataRow>().Select(r => r["ROHS"]).ToArray());
        }

        [Fact]
        public void AttributeRowsAreCheckedAgainstTheMasters()
        {
            Tools oTools = Session.SignIn();
            string sPrefix = Unique("XC");
            int[] aIds = Parts(oTools, sPrefix + "-1", sPrefix + "-2");
            // The rows are: valid, unknown part, unknown plant PX, a 13-character value over the
            // limit of 10, and a repeat of row 1's part and plant.
            string sFile = Sheet(aAttributeHeaders, new[] { sPrefix + "-1", "P1", "Yes" }, new[] { sPrefix + "-X", "P1", "Yes" }, new[] { sPrefix + "-2", "PX", "Yes" },
                new[] { sPrefix + "-2", "P1", "Much too long" }, new[] { sPrefix + "-1", "P1", "No" });
            DataTable oRows;
            using (var oUi = new Ui())
            {
                oUi.Answer = ImportAttributes();
                Form oForm = OpenAttributeImport(oTools, sFile);
                var oDs = Ui.Field<DataSet>(oForm, "oDsExcelAttributeClone");
                Click(oForm, "btnImport_Click");
                Assert.Equal(new[] { "Attribute Import validation failed, Please correct the errors and try again" }, oUi.Messages.ToArray());
                // The check form is kept in the import form's oExcelEdit field. Its dataset holds
                // the checked rows.
                oRows = Ui.Field<DataSet>(Ui.Field<Form>(oForm, "oExcelEdit"), "oDsWrenchVsExcel").Tables["PART_ATTRIBUTE"];
            }
            // Only the later row of the repeated pair is marked duplicate, and with errors present
            // nothing is written.
            Assert.Equal(new[] { "", "Part details does not exist or Part not created;", "Invalid plant;", "RoHS:Text length is greater than the defined length [10];", "Part Number,Plant Number combination Duplicates;" },
                oRows.Rows.Cast<DataRow>().Select(r => r["IS_ERROR"].ToString()).ToArray());
            Assert.Equal(0, Query(oTools, "SELECT 1 FROM object_attribute_values WHERE object_id = ANY($1)", aIds).Rows.Count);
        }

        [Fact]
        public void PartRowsAreCheckedAgainstTheMasters()
        {
            Tools oTools = Session.SignIn();
            string sPrefix = Unique("XM");
            // The -OLD part exists in the database already, so row 3 clashes with it.
            Parts(oTools, sPrefix + "-OLD");
            string sFile = Sheet(aPartHeaders,
                new[] { "1", "PARTS/NONE", sPrefix + "-1", "Bad genealogy", "P1", "A-F", "Numbers", "STD" },
                new[] { "2", "PARTS/MECH", sPrefix + "-2", "Bad units", "P1", "Z-Z", "Parsecs", "XXX" },
                new[] { "3", "PARTS/MECH", sPrefix + "-OLD", "Existing number", "P1", "A-F", "Numbers", "STD" },
                new[] { "4", "PARTS/MECH", sPrefix + "-4", "Twice", "P1", "A-F", "Numbers", "STD" },
                new[] { "5", "PARTS/MECH", sPrefix + "-4", "Twice", "PX", "A-F", "Numbers", "STD" },
                new[] { "6", "PARTS/MECH", "", "No number", "P1", "A-F", "Numbers", "STD" },
                new[] { "7", "PARTS/MECH", "", "No number", "P1", "A-F", "Numbers", "STD" });
            DataTable oRows = null;
            using (var oUi = new Ui())
            {
                oUi.Answer = ImportSheet(sFile, f => oRows = Ui.Rows(Ui.Field<object>(f, "xtlTasks")));
                Form oBulk = OpenBulkFromShell(oTools);
                RunCheck(oBulk, sFile);
            }
            // Row 4 passes while row 5, with the same number, is marked. Both rows with an empty
            // number are marked, and row 5's plant PX also fails.
            Assert.Equal(new[]
            {
                "Invalid part Genealogy;", "Invalid Part Type;Invalid Revision Series;Invalid UOM;", "Part Number Duplicates;", "",
                "Part Number Duplicates;Invalid plant or user not a member of the plant;", "Part Number Duplicates;", "Part Number Duplicates;"
            }, oRows.Rows.Cast<DataRow>().Select(r => r["IS_ERROR"].ToString()).ToArray());
        }

        [Fact]
        public void TheCheckOpensOnlyWithTheMandatoryPartFieldsLinked()
        {
            Tools oTools = Session.SignIn();
            string sFile = Sheet(aPartHeaders, PartRow(1, Unique("XN")));
            using (var oUi = new Ui())
            {
                // Cancels the check if it ever appears. The test expects it never to be created.
                oUi.Answer = f => f is frmExcelPartEdit ? DialogResult.Cancel : (DialogResult?)null;
                Form oBulk = OpenBulkFromShell(oTools);
                PickAndLink(oBulk, sFile);
                // Removes the link of one mandatory field, UOM_CODE\W, after auto linking.
                Ui.Field<DataSet>(oBulk, "oDsExcelClone").Tables["WRENCH_PART_TABLE"].Rows.Find("UOM_CODE\\W")["LINK"] = DBNull.Value;
                Click(oBulk, "btnImportToWrench_Click");
                Assert.Equal(new[] { "Part link validation failed.\nSome mandatory properties of  Part are not linked." }, oUi.Messages.ToArray());
                // The link check stops Import... before any check form is created.
                Assert.Null(Ui.Field<Form>(oBulk, "oExcelEdit"));
                oBulk.Close();
            }
        }
    }
}
