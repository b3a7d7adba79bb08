using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace AppLink
{
    /// <summary>Excel files made with NPOI: a new empty workbook that the caller then fills with its sheet, or a table written as a sheet.</summary>
    public class Excel_Interface
    {
        /// <summary>
        /// Creates (or replaces) an empty workbook at rsFileName with one empty sheet, Sheet1: Excel 97-2003 (.xls) for an
        /// .xls name, Office Open XML (.xlsx) otherwise. 1, or -1 with rsErr.
        /// </summary>
        public int CreateExcelFile(string rsFileName, ref string rsErr)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(rsFileName)) throw new Exception("No Excel file name is given.");
                string sFolder = Path.GetDirectoryName(Path.GetFullPath(rsFileName));
                if (!string.IsNullOrEmpty(sFolder)) Directory.CreateDirectory(sFolder);
                IWorkbook oBook = Path.GetExtension(rsFileName).Equals(".xls", StringComparison.OrdinalIgnoreCase) ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
                try
                {
                    oBook.CreateSheet("Sheet1");
                    using (var oStream = new FileStream(rsFileName, FileMode.Create, FileAccess.Write))
                        oBook.Write(oStream);
                }
                finally
                {
                    oBook.Close();
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = "Failed to create the Excel file " + rsFileName + ": " + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Writes a workbook (replacing the file; .xls or .xlsx as in CreateExcelFile) with one sheet, Sheet1: the captions
        /// in the first row, then one row per entry of raRows (numbers as numbers, anything else as text). 1, or -1 with rsErr.
        /// </summary>
        public int WriteExcelFile(string rsFileName, string[] raCaptions, System.Collections.Generic.IEnumerable<object[]> raRows, ref string rsErr)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(rsFileName)) throw new Exception("No Excel file name is given.");
                IWorkbook oBook = Path.GetExtension(rsFileName).Equals(".xls", StringComparison.OrdinalIgnoreCase) ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
                try
                {
                    ISheet oSheet = oBook.CreateSheet("Sheet1");
                    IRow oHeader = oSheet.CreateRow(0);
                    int[] aWidths = new int[raCaptions.Length];
                    for (int i = 0; i < raCaptions.Length; i++)
                    {
                        oHeader.CreateCell(i).SetCellValue(raCaptions[i]);
                        aWidths[i] = raCaptions[i].Length;
                    }
                    int iRow = 0;
                    foreach (object[] aValues in raRows)
                    {
                        IRow oRow = oSheet.CreateRow(++iRow);
                        for (int i = 0; i < aValues.Length; i++)
                        {
                            if (aValues[i] == null || aValues[i] == DBNull.Value) continue;
                            if (aValues[i] is int || aValues[i] is long || aValues[i] is decimal || aValues[i] is double || aValues[i] is float || aValues[i] is short)
                                oRow.CreateCell(i).SetCellValue(Convert.ToDouble(aValues[i]));
                            else
                                oRow.CreateCell(i).SetCellValue(aValues[i].ToString());
                            if (i < aWidths.Length) aWidths[i] = Math.Max(aWidths[i], aValues[i].ToString().Length);
                        }
                    }
                    // The columns are as wide as their longest text (at most 80 characters).
                    for (int i = 0; i < aWidths.Length; i++) oSheet.SetColumnWidth(i, 256 * (Math.Min(aWidths[i], 80) + 2));
                    string sFolder = Path.GetDirectoryName(Path.GetFullPath(rsFileName));
                    if (!string.IsNullOrEmpty(sFolder)) Directory.CreateDirectory(sFolder);
                    using (var oStream = new FileStream(rsFileName, FileMode.Create, FileAccess.Write))
                        oBook.Write(oStream);
                }
                finally
                {
                    oBook.Close();
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = "Failed to write the Excel file " + rsFileName + ": " + ex.Message;
                return -1;
            }
        }
    }
}
