namespace PartMaster
{
    using System;
    using System.Data;

    /// <summary>
    /// Event data of an Excel import: the validated rows handed over to be imported.
    /// </summary>
    public class EventArgumentForExcelImport : EventArgs
    {
        public DataSet ImportData { get; private set; }

        public EventArgumentForExcelImport(ref DataSet oDsImportData)
        {
            ImportData = oDsImportData;
        }
    }
}
