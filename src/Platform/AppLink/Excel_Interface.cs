using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace AppLink
{
    /// <summary>Excel files made with NPOI: a new empty workbook that the caller then fills with its sheet.</summary>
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
    }
}
