// Stand-in for the Jet 4.0 / ACE 12.0 OLE DB Excel driver (System.Data.OleDb), which Mono does not have:
// there `new OleDbConnection(...)` throws in its constructor and the half-built object's finalizer ends
// the process. The Excel import screens (frmBulkImport, frmExcelPartEdit, frmPartAttributeImport) use
// these classes instead, by their `using ExcelOleDb;`. They answer the calls those screens make, on the
// workbook itself through NPOI (.xls and .xlsx, whichever provider the connection string names):
//   - open / close a connection to a workbook ("Data Source"); changes are written to the file on Close;
//   - GetOleDbSchemaTable(OleDbSchemaGuid.Tables, ...): one row per worksheet, TABLE_NAME "Sheet1$"
//     ('My Sheet$' when the name needs quoting), sorted by name as the driver lists them;
//   - SELECT * FROM [Sheet1$] into a DataSet (OleDbDataAdapter.Fill);
//   - CREATE TABLE, DROP TABLE (empties the sheet) and INSERT INTO a sheet (OleDbCommand.ExecuteNonQuery).
// As with the driver, the Extended Properties decide the columns: HDR=NO names them F1, F2, ... and
// returns the first row as data; HDR=YES (the default) takes the names from the first row. Every column
// is read as text, as IMEX=1 reads a column of mixed types (under HDR=NO the header makes each column
// mixed); an empty cell reads as DBNull. Unlike the driver, CREATE TABLE accepts a column name twice;
// INSERT then fills the repeated columns in the order they are named.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace ExcelOleDb
{
    /// <summary>The schema rowsets GetOleDbSchemaTable knows: the tables (worksheets) of the workbook.</summary>
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    /// <summary>A connection to one workbook, named by the "Data Source" of an Excel OLE DB connection string.</summary>
    public sealed class OleDbConnection
    {
        private readonly string sFileName;
        private readonly bool bHeader = true;
        private IWorkbook oBook;
        private bool bChanged;

        public OleDbConnection(string rsConnectionString)
        {
            var oBuilder = new DbConnectionStringBuilder { ConnectionString = rsConnectionString };
            object oSource;
            if (!oBuilder.TryGetValue("Data Source", out oSource) || oSource.ToString().Trim().Length == 0)
                throw new ArgumentException("The connection string names no Data Source.");
            sFileName = oSource.ToString().Trim();
            object oExtended;
            if (oBuilder.TryGetValue("Extended Properties", out oExtended))
                foreach (string sPart in oExtended.ToString().Split(';'))
                {
                    string[] aPair = sPart.Split('=');
                    if (aPair.Length == 2 && aPair[0].Trim().Equals("HDR", StringComparison.OrdinalIgnoreCase))
                        bHeader = !aPair[1].Trim().Equals("NO", StringComparison.OrdinalIgnoreCase);
                }
            State = ConnectionState.Closed;
        }

        public ConnectionState State { get; private set; }

        internal bool HasHeader { get { return bHeader; } }

        /// <summary>Reads the workbook; a file that does not exist yet starts as an empty workbook, written on Close once a sheet is made.</summary>
        public void Open()
        {
            if (State == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
            if (File.Exists(sFileName))
            {
                using (var oFile = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    var oMemory = new MemoryStream();
                    oFile.CopyTo(oMemory);
                    oMemory.Position = 0;
                    oBook = WorkbookFactory.Create(oMemory);
                }
            }
            else
                oBook = Path.GetExtension(sFileName).Equals(".xlsx", StringComparison.OrdinalIgnoreCase) ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            bChanged = false;
            State = ConnectionState.Open;
        }

        /// <summary>Writes what the commands changed back to the file and closes.</summary>
        public void Close()
        {
            if (State != ConnectionState.Open) return;
            try
            {
                if (bChanged)
                    using (var oFile = new FileStream(sFileName, FileMode.Create, FileAccess.Write))
                        oBook.Write(oFile);
            }
            finally
            {
                oBook = null;
                bChanged = false;
                State = ConnectionState.Closed;
            }
        }

        /// <summary>The worksheets as the driver lists them (TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE), filtered by the table name (3rd) and type (4th) restrictions.</summary>
        public DataTable GetOleDbSchemaTable(Guid rgSchema, object[] raRestrictions)
        {
            if (rgSchema != OleDbSchemaGuid.Tables) throw new ArgumentException("Only the Tables schema is known to the Excel driver.");
            IWorkbook oOpenBook = Book();
            var oTable = new DataTable("Tables");
            foreach (string sColumn in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" })
                oTable.Columns.Add(sColumn, typeof(string));
            string sName = Restriction(raRestrictions, 2), sType = Restriction(raRestrictions, 3);
            var aNames = new List<string>();
            for (int i = 0; i < oOpenBook.NumberOfSheets; i++)
            {
                string sSheet = oOpenBook.GetSheetName(i);
                aNames.Add(Regex.IsMatch(sSheet, "^[A-Za-z0-9_]+$") ? sSheet + "$" : "'" + sSheet.Replace("'", "''") + "$'");
            }
            foreach (string sTable in aNames.OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
            {
                if (sName != null && !sName.Equals(sTable, StringComparison.OrdinalIgnoreCase)) continue;
                if (sType != null && !sType.Equals("TABLE", StringComparison.OrdinalIgnoreCase)) continue;
                oTable.Rows.Add(DBNull.Value, DBNull.Value, sTable, "TABLE");
            }
            return oTable;
        }

        private static string Restriction(object[] raRestrictions, int riIndex)
        {
            if (raRestrictions == null || raRestrictions.Length <= riIndex || raRestrictions[riIndex] == null || raRestrictions[riIndex] == DBNull.Value) return null;
            return raRestrictions[riIndex].ToString();
        }

        internal IWorkbook Book()
        {
            if (State != ConnectionState.Open) throw new InvalidOperationException("The connection to " + sFileName + " is not open.");
            return oBook;
        }

        internal void Changed()
        {
            bChanged = true;
        }

        /// <summary>The worksheet a table name names: [Sheet1$], Sheet1$, 'My Sheet$' or Sheet1; null when there is none.</summary>
        internal ISheet FindSheet(string rsTable)
        {
            string sSheet = SheetName(rsTable);
            IWorkbook oOpenBook = Book();
            for (int i = 0; i < oOpenBook.NumberOfSheets; i++)
                if (oOpenBook.GetSheetName(i).Equals(sSheet, StringComparison.OrdinalIgnoreCase)) return oOpenBook.GetSheetAt(i);
            return null;
        }

        internal static string SheetName(string rsTable)
        {
            string sName = (rsTable ?? string.Empty).Trim();
            if (sName.StartsWith("[") && sName.EndsWith("]")) sName = sName.Substring(1, sName.Length - 2).Trim();
            if (sName.Length > 1 && sName.StartsWith("'") && sName.EndsWith("'")) sName = sName.Substring(1, sName.Length - 2).Replace("''", "'");
            if (sName.EndsWith("$")) sName = sName.Substring(0, sName.Length - 1);
            if (sName.Length == 0) throw new InvalidOperationException("No sheet is named.");
            return sName;
        }
    }

    /// <summary>Reads a sheet into a DataSet: SELECT * FROM [Sheet1$].</summary>
    public sealed class OleDbDataAdapter
    {
        private readonly string sSelect;
        private readonly OleDbConnection oConnection;

        public OleDbDataAdapter(string rsSelectCommandText, OleDbConnection roConnection)
        {
            sSelect = rsSelectCommandText;
            oConnection = roConnection;
        }

        /// <summary>Adds the sheet's rows to the table rsSrcTable of roDs (made when missing); opens and closes the connection when it is closed. The rows added.</summary>
        public int Fill(DataSet roDs, string rsSrcTable)
        {
            Match oMatch = Regex.Match(sSelect ?? string.Empty, @"^\s*SELECT\s+\*\s+FROM\s+(.+?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!oMatch.Success) throw new InvalidOperationException("The Excel driver reads a sheet with SELECT * FROM [Sheet$] only: " + sSelect);
            bool bOpened = oConnection.State != ConnectionState.Open;
            if (bOpened) oConnection.Open();
            try
            {
                ISheet oSheet = oConnection.FindSheet(oMatch.Groups[1].Value);
                if (oSheet == null) throw new InvalidOperationException("The sheet " + oMatch.Groups[1].Value + " is not in the workbook.");
                List<object[]> aRows = SheetCells.Read(oSheet);
                int iWidth = aRows.Count == 0 ? 0 : aRows.Max(r => r.Length);
                var aNames = new List<string>();
                int iFirst = 0;
                for (int i = 0; i < iWidth; i++)
                {
                    string sName = "F" + (i + 1);
                    if (oConnection.HasHeader && aRows.Count > 0 && i < aRows[0].Length && aRows[0][i] != DBNull.Value)
                    {
                        string sHeader = aRows[0][i].ToString().Trim();
                        if (sHeader.Length > 0 && !aNames.Contains(sHeader, StringComparer.OrdinalIgnoreCase)) sName = sHeader;
                    }
                    aNames.Add(sName);
                }
                if (oConnection.HasHeader && aRows.Count > 0) iFirst = 1;
                DataTable oTable = roDs.Tables.Contains(rsSrcTable) ? roDs.Tables[rsSrcTable] : roDs.Tables.Add(rsSrcTable);
                foreach (string sName in aNames)
                    if (!oTable.Columns.Contains(sName)) oTable.Columns.Add(sName, typeof(string));
                int iAdded = 0;
                for (int r = iFirst; r < aRows.Count; r++)
                {
                    DataRow oRow = oTable.NewRow();
                    for (int c = 0; c < aRows[r].Length; c++) oRow[aNames[c]] = aRows[r][c];
                    oTable.Rows.Add(oRow);
                    iAdded++;
                }
                oTable.AcceptChanges();
                return iAdded;
            }
            finally
            {
                if (bOpened) oConnection.Close();
            }
        }
    }

    /// <summary>Runs CREATE TABLE, DROP TABLE and INSERT INTO on a sheet of the open workbook.</summary>
    public sealed class OleDbCommand
    {
        private readonly OleDbConnection oConnection;

        public OleDbCommand(string rsCommandText, OleDbConnection roConnection)
        {
            CommandText = rsCommandText;
            oConnection = roConnection;
        }

        public string CommandText { get; set; }

        /// <summary>The rows inserted (1), or 0 for CREATE / DROP TABLE.</summary>
        public int ExecuteNonQuery()
        {
            IWorkbook oBook = oConnection.Book();
            var oSql = new SqlReader(CommandText);
            string sVerb = oSql.Word();
            if (sVerb.Equals("CREATE", StringComparison.OrdinalIgnoreCase) && oSql.Keyword("TABLE")) return CreateTable(oBook, oSql);
            if (sVerb.Equals("DROP", StringComparison.OrdinalIgnoreCase) && oSql.Keyword("TABLE")) return DropTable(oSql);
            if (sVerb.Equals("INSERT", StringComparison.OrdinalIgnoreCase) && oSql.Keyword("INTO")) return Insert(oSql);
            throw new InvalidOperationException("The Excel driver runs CREATE TABLE, DROP TABLE and INSERT INTO only: " + CommandText);
        }

        /// <summary>Writes the column names as the first row of the sheet, which must be empty (made when missing).</summary>
        private int CreateTable(IWorkbook roBook, SqlReader roSql)
        {
            string sTable = roSql.Word();
            var aColumns = new List<string>();
            roSql.Expect("(");
            while (true)
            {
                aColumns.Add(roSql.Word());
                int iDepth = 0;
                string sToken;
                // The column's type (MEMO, TEXT(1), ...): every column holds text here.
                while ((sToken = roSql.Next()) != null && !(iDepth == 0 && (sToken == "," || sToken == ")")))
                    iDepth += sToken == "(" ? 1 : sToken == ")" ? -1 : 0;
                if (sToken == null) throw new InvalidOperationException("CREATE TABLE misses its closing parenthesis: " + CommandText);
                if (sToken == ")") break;
            }
            ISheet oSheet = oConnection.FindSheet(sTable);
            if (oSheet != null && SheetCells.Read(oSheet).Count > 0) throw new InvalidOperationException("Table '" + OleDbConnection.SheetName(sTable) + "' already exists.");
            if (oSheet == null) oSheet = roBook.CreateSheet(OleDbConnection.SheetName(sTable));
            IRow oHeader = oSheet.GetRow(0) ?? oSheet.CreateRow(0);
            for (int i = 0; i < aColumns.Count; i++) oHeader.CreateCell(i).SetCellValue(aColumns[i]);
            oConnection.Changed();
            return 0;
        }

        /// <summary>Empties the sheet (the driver cannot remove a worksheet, it clears it).</summary>
        private int DropTable(SqlReader roSql)
        {
            string sTable = roSql.Word();
            ISheet oSheet = oConnection.FindSheet(sTable);
            if (oSheet == null) throw new InvalidOperationException("Table '" + OleDbConnection.SheetName(sTable) + "' does not exist.");
            for (int r = oSheet.LastRowNum; r >= 0; r--)
            {
                IRow oRow = oSheet.GetRow(r);
                if (oRow != null) oSheet.RemoveRow(oRow);
            }
            oConnection.Changed();
            return 0;
        }

        /// <summary>Appends one row below the last filled one, each value under the column its name finds (F1, F2, ... under HDR=NO).</summary>
        private int Insert(SqlReader roSql)
        {
            string sTable = roSql.Word();
            ISheet oSheet = oConnection.FindSheet(sTable);
            if (oSheet == null) throw new InvalidOperationException("Table '" + OleDbConnection.SheetName(sTable) + "' does not exist.");
            List<object[]> aRows = SheetCells.Read(oSheet);
            var aNames = new List<string>();
            if (roSql.Peek() == "(")
            {
                roSql.Expect("(");
                do aNames.Add(roSql.Word()); while (roSql.Next() == ",");
            }
            if (!roSql.Word().Equals("VALUES", StringComparison.OrdinalIgnoreCase)) throw new InvalidOperationException("INSERT INTO misses VALUES: " + CommandText);
            roSql.Expect("(");
            var aValues = new List<object>();
            do aValues.Add(roSql.Value()); while (roSql.Next() == ",");

            object[] aHeader = oConnection.HasHeader && aRows.Count > 0 ? aRows[0] : new object[0];
            var aTargets = new List<int>();
            if (aNames.Count == 0)
                for (int i = 0; i < aValues.Count; i++) aTargets.Add(i);
            foreach (string sName in aNames)
            {
                int iColumn = -1;
                if (!oConnection.HasHeader)
                {
                    Match oField = Regex.Match(sName, @"^F(\d+)$", RegexOptions.IgnoreCase);
                    if (oField.Success) iColumn = int.Parse(oField.Groups[1].Value) - 1;
                }
                else
                    for (int i = 0; i < aHeader.Length && iColumn < 0; i++)
                        if (aHeader[i] != DBNull.Value && aHeader[i].ToString().Trim().Equals(sName.Trim(), StringComparison.OrdinalIgnoreCase) && !aTargets.Contains(i))
                            iColumn = i;
                if (iColumn < 0) throw new InvalidOperationException("The INSERT INTO statement contains the following unknown field name: '" + sName + "'.");
                aTargets.Add(iColumn);
            }
            if (aTargets.Count != aValues.Count) throw new InvalidOperationException("Number of query values and destination fields are not the same.");

            IRow oRow = oSheet.CreateRow(SheetCells.First(oSheet) + aRows.Count);
            for (int i = 0; i < aTargets.Count; i++)
            {
                if (aValues[i] == null || aValues[i].ToString().Length == 0) continue;
                ICell oCell = oRow.CreateCell(SheetCells.FirstColumn(oSheet) + aTargets[i]);
                if (aValues[i] is double) oCell.SetCellValue((double)aValues[i]);
                else oCell.SetCellValue(aValues[i].ToString());
            }
            oConnection.Changed();
            return 1;
        }
    }

    /// <summary>The used range of a sheet as the driver sees it: from its first row and column to the last filled row and column.</summary>
    internal static class SheetCells
    {
        internal static int First(ISheet roSheet)
        {
            return roSheet.PhysicalNumberOfRows == 0 ? 0 : roSheet.FirstRowNum;
        }

        internal static int FirstColumn(ISheet roSheet)
        {
            int iFirst = int.MaxValue;
            for (int r = First(roSheet); r <= roSheet.LastRowNum; r++)
            {
                IRow oRow = roSheet.GetRow(r);
                if (oRow != null && oRow.FirstCellNum >= 0 && oRow.Cells.Any(c => Value(c) != DBNull.Value)) iFirst = Math.Min(iFirst, oRow.FirstCellNum);
            }
            return iFirst == int.MaxValue ? 0 : iFirst;
        }

        /// <summary>Each row of the used range (empty trailing rows left out) as its cell values, DBNull for an empty cell.</summary>
        internal static List<object[]> Read(ISheet roSheet)
        {
            var aRows = new List<object[]>();
            if (roSheet.PhysicalNumberOfRows == 0) return aRows;
            int iFirstColumn = FirstColumn(roSheet), iLast = -1;
            for (int r = First(roSheet); r <= roSheet.LastRowNum; r++)
            {
                IRow oRow = roSheet.GetRow(r);
                var aValues = new List<object>();
                if (oRow != null)
                    for (int c = iFirstColumn; c < oRow.LastCellNum; c++) aValues.Add(Value(oRow.GetCell(c)));
                while (aValues.Count > 0 && aValues[aValues.Count - 1] == DBNull.Value) aValues.RemoveAt(aValues.Count - 1);
                aRows.Add(aValues.ToArray());
                if (aValues.Count > 0) iLast = aRows.Count - 1;
            }
            aRows.RemoveRange(iLast + 1, aRows.Count - iLast - 1);
            return aRows;
        }

        /// <summary>A cell as text (numbers and dates as the system writes them); DBNull when it is empty.</summary>
        internal static object Value(ICell roCell)
        {
            if (roCell == null) return DBNull.Value;
            CellType eType = roCell.CellType == CellType.Formula ? roCell.CachedFormulaResultType : roCell.CellType;
            string sText;
            switch (eType)
            {
                case CellType.String:
                    sText = roCell.StringCellValue;
                    break;
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(roCell))
                    {
                        DateTime dtValue = roCell.DateCellValue ?? DateTime.MinValue;
                        sText = dtValue.TimeOfDay == TimeSpan.Zero ? dtValue.ToShortDateString() : dtValue.ToString(CultureInfo.CurrentCulture);
                    }
                    else
                        sText = roCell.NumericCellValue.ToString(CultureInfo.CurrentCulture);
                    break;
                case CellType.Boolean:
                    sText = roCell.BooleanCellValue.ToString();
                    break;
                default:
                    sText = null;
                    break;
            }
            return string.IsNullOrEmpty(sText) ? (object)DBNull.Value : sText;
        }
    }

    /// <summary>Reads the words, [bracketed names], 'quoted text', numbers and ( ) , of a command.</summary>
    internal sealed class SqlReader
    {
        private readonly List<KeyValuePair<char, string>> aTokens = new List<KeyValuePair<char, string>>();
        private readonly string sSql;
        private int iNext;

        internal SqlReader(string rsSql)
        {
            sSql = rsSql ?? string.Empty;
            int i = 0;
            while (i < sSql.Length)
            {
                char c = sSql[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '(' || c == ')' || c == ',' || c == ';') { aTokens.Add(new KeyValuePair<char, string>('s', c.ToString())); i++; continue; }
                if (c == '[')
                {
                    int iEnd = sSql.IndexOf(']', i + 1);
                    if (iEnd < 0) throw new InvalidOperationException("A [name] is not closed: " + sSql);
                    aTokens.Add(new KeyValuePair<char, string>('n', sSql.Substring(i + 1, iEnd - i - 1)));
                    i = iEnd + 1;
                    continue;
                }
                if (c == '\'')
                {
                    var oText = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= sSql.Length) throw new InvalidOperationException("A 'text' is not closed: " + sSql);
                        if (sSql[i] == '\'')
                        {
                            if (i + 1 < sSql.Length && sSql[i + 1] == '\'') { oText.Append('\''); i += 2; continue; }
                            i++;
                            break;
                        }
                        oText.Append(sSql[i++]);
                    }
                    aTokens.Add(new KeyValuePair<char, string>('t', oText.ToString()));
                    continue;
                }
                int iStart = i;
                while (i < sSql.Length && !char.IsWhiteSpace(sSql[i]) && "(),;[']".IndexOf(sSql[i]) < 0) i++;
                aTokens.Add(new KeyValuePair<char, string>('w', sSql.Substring(iStart, i - iStart)));
            }
        }

        internal string Peek()
        {
            return iNext < aTokens.Count ? aTokens[iNext].Value : null;
        }

        internal string Next()
        {
            return iNext < aTokens.Count ? aTokens[iNext++].Value : null;
        }

        /// <summary>A word or a [name].</summary>
        internal string Word()
        {
            if (iNext >= aTokens.Count || (aTokens[iNext].Key != 'w' && aTokens[iNext].Key != 'n'))
                throw new InvalidOperationException("A name is missing at word " + (iNext + 1) + ": " + sSql);
            return aTokens[iNext++].Value;
        }

        internal bool Keyword(string rsWord)
        {
            return rsWord.Equals(Word(), StringComparison.OrdinalIgnoreCase);
        }

        internal void Expect(string rsSymbol)
        {
            if (Next() != rsSymbol) throw new InvalidOperationException("'" + rsSymbol + "' is missing: " + sSql);
        }

        /// <summary>A value of VALUES (...): text, a number or NULL (null).</summary>
        internal object Value()
        {
            if (iNext >= aTokens.Count) throw new InvalidOperationException("A value is missing: " + sSql);
            KeyValuePair<char, string> oToken = aTokens[iNext++];
            if (oToken.Key == 't') return oToken.Value;
            double dValue;
            if (oToken.Key == 'w' && double.TryParse(oToken.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue)) return dValue;
            if (oToken.Key == 'w' && oToken.Value.Equals("NULL", StringComparison.OrdinalIgnoreCase)) return null;
            throw new InvalidOperationException("'" + oToken.Value + "' is not a value: " + sSql);
        }
    }
}
