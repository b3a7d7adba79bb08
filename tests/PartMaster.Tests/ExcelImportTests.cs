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

        private static readonly string[] aPartHeaders =
        {
            "Part Sl No:*", "Part Genealogy:*", "Part Number:*", "Part Description:*", "Plant:*", "Revision Series:*", "UOM:*", "Part Type:*",
            "Document Genealogy:*", "Document Number:*", "Document Revision Number:*", "File Path:*"
        };

        private static string Unique(string rsPrefix)
        {
            return rsPrefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        /// <summary>An .xls file with one sheet: the headers, then the rows (null leaves a cell empty).</summary>
        private static string Sheet(string[] raHeaders, params string[][] raRows)
        {
            string sFile = Path.Combine(Path.GetTempPath(), Unique("xl") + ".xls");
            var oBook = new HSSFWorkbook();
            ISheet oSheet = oBook.CreateSheet("Parts");
            var aRows = new[] { raHeaders }.Concat(raRows).ToArray();
            for (int r = 0; r < aRows.Length; r++)
            {
                IRow oRow = oSheet.CreateRow(r);
                for (int c = 0; c < aRows[r].Length; c++)
                    if (aRows[r][c] != null) oRow.CreateCell(c).SetCellValue(aRows[r][c]);
            }
            using (var oStream = new FileStream(sFile, FileMode.Create)) oBook.Write(oStream);
            return sFile;
        }

        /// <summary>A good part row of the part sheet: serial, PARTS/MECH, the number, a description, plant P1, A-F, Numbers, STD.</summary>
        private static string[] PartRow(int riSerial, string rsPartNo, string rsDesc = "Imported part")
        {
            return new[] { riSerial.ToString(), "PARTS/MECH", rsPartNo, rsDesc, "P1", "A-F", "Numbers", "STD" };
        }

        private static object Call(object roOwner, string rsMethod, params object[] raArgs)
        {
            MethodInfo oMethod = roOwner.GetType().GetMethod(rsMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return oMethod.Invoke(roOwner, raArgs);
        }

        private static void Click(object roOwner, string rsHandler)
        {
            Call(roOwner, rsHandler, null, EventArgs.Empty);
        }

        /// <summary>Picks the sheet in the bulk import as Browse does after the file dialog, splits it at the first document column and links by caption.</summary>
        private static void PickAndLink(Form roBulk, string rsFile)
        {
            Assert.True((bool)Call(roBulk, "InitializeExcelClone", rsFile));
            Ui.Field<TextBox>(roBulk, "txtExcelFilePath").Text = rsFile;
            Ui.Field<ComboBox>(roBulk, "cboExcelColumns").SelectedIndex = 8;
            Click(roBulk, "btnAutoLink_Click");
        }

        /// <summary>
        /// Answers the import screens as a user: a bulk import shown as a dialog picks and links rsFile and opens the check
        /// (Import...); the check validates (Import). When roChecked is given, it gets the check once its validation is done
        /// without handing the rows over, and the check is closed.
        /// </summary>
        private static Func<Form, DialogResult?> ImportSheet(string rsFile, Action<Form> roChecked = null)
        {
            var oStarted = new HashSet<Form>();
            bool bChecked = false;
            return f =>
            {
                if (f is frmBulkImport && oStarted.Add(f))
                    f.BeginInvoke((Action)(() =>
                    {
                        PickAndLink(f, rsFile);
                        Click(f, "btnImportToWrench_Click");
                        if (f.Visible) f.Close();
                    }));
                File.AppendAllText("/tmp/xdbg2.txt", f.GetType().Name + " " + f.Text + (f is frmExcelPartEdit ? " thr=" + (Ui.Field<System.Threading.Thread>(f, "oValidateThread") != null) + " lbl=" + Ui.Field<Label>(f, "lblErrors").Text : "") + "\n");
                if (false) { }
                else if (f is frmExcelPartEdit && oStarted.Add(f))
                    f.BeginInvoke((Action)(() => Click(f, "btnImportToWbs_Click")));
                else if (f is frmExcelPartEdit && roChecked != null && !bChecked && Ui.Field<System.Threading.Thread>(f, "oValidateThread") == null
                         && Ui.Field<Label>(f, "lblErrors").Text.Length > 0)
                {
                    bChecked = true;
                    f.BeginInvoke((Action)(() => { try { roChecked(f); f.Close(); } catch (Exception ex) { File.WriteAllText("/tmp/xdbg.txt", ex.ToString()); } }));
                }
                return null;
            };
        }

        /// <summary>Answers a file dialog (the Mono dialog form of a FileDialog) with the file name, as the user types it and clicks Open / Save.</summary>
        private static DialogResult? FileName(Form roForm, string rsFile)
        {
            if (roForm.GetType().Name != "DialogForm") return null;
            var oDialog = (FileDialog)roForm.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(roForm);
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oDialog)).Text = rsFile;
            typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oDialog, new object[] { null, EventArgs.Empty });
            return DialogResult.OK;
        }

        private static DataTable Query(Tools roTools, string rsSql, params object[] raValues)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            Assert.True(roTools.Query(rsSql, ref oDs, ref sErr, raValues) == 1, sErr);
            return oDs.Tables[0];
        }

        /// <summary>The shell's menu entry, as the user opens it: the screen it shows (closing it closes the shell).</summary>
        private static Form OpenFromShell(Tools roTools, string rsMenu)
        {
            var oShell = new PartMasterApp.frmShell(roTools);
            oShell.Show();
            Ui.Pump();
            var oMenu = (ToolStripMenuItem)oShell.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).First(i => i.Name == rsMenu);
            Assert.True(oMenu.Enabled);
            oMenu.PerformClick();
            Ui.Pump();
            Form oScreen = oShell.MdiChildren.Single(f => !(f is frmPartWorkspace));
            oScreen.FormClosed += (s, e) => oShell.Close();
            return oScreen;
        }

        #endregion

        [Fact]
        public void PickingASheetShowsItsColumnsForLinking()
        {
            Tools oTools = Session.SignIn();
            string sFile = Sheet(aPartHeaders, PartRow(1, Unique("XB")), PartRow(2, Unique("XB")));
            using (var oUi = new Ui())
            {
                Form oBulk = OpenFromShell(oTools, "mnuBulkImport");
                oUi.Answer = f => FileName(f, sFile);
                Click(oBulk, "btnSelectXLSfile_Click");
                Ui.Pump();
                Assert.True(oUi.Messages.Count == 0, string.Join(" | ", oUi.Messages));
                Assert.Equal(sFile, Ui.Field<TextBox>(oBulk, "txtExcelFilePath").Text);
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
                Form oBulk = OpenFromShell(oTools, "mnuBulkImport");
                PickAndLink(oBulk, sFile);
                Ui.Field<TextBox>(oBulk, "txtLinkName").Text = sLink;
                Click(oBulk, "btnSaveLink_Click");
                DataTable oDetails = Query(oTools, "SELECT D.wrench_field, D.excel_column, D.type, H.doc_start_col FROM part_import_link_hdr H JOIN part_import_link_dtl D ON D.link_id = H.link_id WHERE H.link_name = $1", sLink);
                Assert.Equal(12, oDetails.Rows.Count);
                Assert.Equal(3, oDetails.Select("WRENCH_FIELD = 'PART_NO\\W'")[0]["EXCEL_COLUMN"]);
                Assert.Equal(8, oDetails.Rows[0]["DOC_START_COL"]);
                oBulk.Close();

                // A new import of the same layout takes the saved links back.
                oBulk = OpenFromShell(oTools, "mnuBulkImport");
                Assert.True((bool)Call(oBulk, "InitializeExcelClone", sFile));
                var oLinks = Ui.Field<ComboBox>(oBulk, "cboLinksSaved");
                oLinks.SelectedIndex = oLinks.Items.Cast<DataRowView>().ToList().FindIndex(r => r["LINK_NAME"].ToString() == sLink);
                Click(oBulk, "btnLinkLoad_Click");
                DataTable oFields = Ui.Field<DataSet>(oBulk, "oDsExcelClone").Tables["WRENCH_PART_TABLE"];
                Assert.Equal(3, oFields.Rows.Find("PART_NO\\W")["LINK"]);
                Assert.Equal(8, Ui.Field<ComboBox>(oBulk, "cboExcelColumns").SelectedIndex);

                Click(oBulk, "btnLinkDelete_Click");
                Assert.Equal(0, Query(oTools, "SELECT 1 FROM part_import_link_hdr WHERE link_name = $1", sLink).Rows.Count);
                Assert.True(oUi.Messages.All(m => !m.Contains("fail")), string.Join(" | ", oUi.Messages));
                oBulk.Close();
            }
        }

        [Fact]
        public void ValidatedRowsImportAsPartsFromPartDetails()
        {
            Tools oTools = Session.SignIn();
            string sPrefix = Unique("XP");
            string sFile = Sheet(aPartHeaders, PartRow(1, sPrefix + "-1"), PartRow(2, sPrefix + "-2"), PartRow(3, sPrefix + "-3", "O'Neil bracket"));
            Session.Execute(oTools, "INSERT INTO PART_MASTER (PART_NO, PART_DESC, GENO_KEY, PART_TYPE_ID, UOM_CODE, REV_SERIES_ID, INT_REV_NO, PART_STATUS, CREATED_BY, CREATED_ON) VALUES ('" + sPrefix + "-D', 'Details part', 9, 1, 'NOS', 1, 0, 0, 'admin', GETDATE())");
            int iPartId = Convert.ToInt32(Query(oTools, "SELECT part_id FROM part_master WHERE part_no = $1", sPrefix + "-D").Rows[0][0]);
            using (var oUi = new Ui())
            {
                var oDetails = new frmPartDetails(iPartId, ref oTools);
                oDetails.Show();
                Ui.Pump();
                oUi.Answer = ImportSheet(sFile);
                Call(oDetails, "nbiBulkImport_LinkClicked", null, null);
                Assert.Contains("3 part(s) and 0 document(s) are imported.", oUi.Messages);
                oDetails.Close();
            }
            DataTable oParts = Query(oTools, "SELECT P.part_no, P.part_desc, P.geno_key, P.uom_code, P.part_status, PO.plant_id, R.revision_no FROM part_master P"
                + " JOIN plant_objects PO ON PO.object_id = P.part_id AND PO.object_type = 2 JOIN part_master_rev R ON R.part_id = P.part_id"
                + " WHERE P.part_no LIKE $1 || '-_' AND P.part_no <> $1 || '-D' ORDER BY P.part_no", sPrefix);
            Assert.Equal(new object[] { sPrefix + "-1", sPrefix + "-2", sPrefix + "-3" }, oParts.Rows.Cast<DataRow>().Select(r => r["PART_NO"]).ToArray());
            Assert.Equal("O'Neil bracket", oParts.Rows[2]["PART_DESC"]);
            Assert.All(oParts.Rows.Cast<DataRow>(), r => Assert.Equal(new object[] { 9, "NOS", 0, 1, "A" }, new[] { r["GENO_KEY"], r["UOM_CODE"], r["PART_STATUS"], r["PLANT_ID"], r["REVISION_NO"] }));
        }

        [Fact]
        public void ARowMissingAMandatoryValueShowsOneErrorOnThatRow()
        {
            Tools oTools = Session.SignIn();
            string sPrefix = Unique("XE");
            string sFile = Sheet(aPartHeaders, PartRow(1, sPrefix + "-1"), PartRow(2, sPrefix + "-2"), PartRow(3, sPrefix + "-3"), PartRow(4, sPrefix + "-4", null));
            string sLabel = null;
            DataTable oRows = null;
            using (var oUi = new Ui())
            {
                Form oBulk = OpenFromShell(oTools, "mnuBulkImport");
                oUi.Answer = ImportSheet(sFile, f =>
                {
                    sLabel = Ui.Field<Label>(f, "lblErrors").Text;
                    oRows = Ui.Rows(Ui.Field<object>(f, "xtlTasks"));
                });
                PickAndLink(oBulk, sFile);
                Click(oBulk, "btnImportToWrench_Click");
                oBulk.Close();
            }
            Assert.Equal("Please correct the rows having errors with them [1 rows].", sLabel);
            Assert.Equal(new[] { "", "", "", "Part Description cannot be empty;" }, oRows.Rows.Cast<DataRow>().Select(r => r["IS_ERROR"].ToString()).ToArray());
            Assert.Equal(0, Query(oTools, "SELECT 1 FROM part_master WHERE part_no LIKE $1 || '%'", sPrefix).Rows.Count);
        }
    }
}
