using System.Data;
using Shared;

namespace Document
{
    /// <summary>Documents (DOC_INFO) and their links to parts.</summary>
    public class DocumentTools
    {
        private Tools oTools;

        public DocumentTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        private const string DOCUMENT_DETAILS = "SELECT DI.IDOC_ID, DI.DOC_NO, DI.DOC_DESCRIPTION, DI.INT_REV_NO, DI.SHEET_NO, DI.SHT_SIZE, DS.SHT_DESC,"
            + " DI.NO_OF_SHEETS, DI.REV_NO_VALUE, DI.DOC_STATUS, DI.FILE_ICONS, DI.COUT_BY, DI.GENO_KEY FROM DOC_INFO DI"
            + " LEFT OUTER JOIN DOC_SIZE_MSTR DS ON DS.SHT_SIZE = DI.SHT_SIZE WHERE DI.IDOC_ID IN ";

        /// <summary>The details of the documents whose IDOC_ID the first table lists.</summary>
        public int Get_DocumentDetails(DataSet roDsSelected, ref DataSet roDsDetails, ref string rsErr)
        {
            var oIds = new System.Text.StringBuilder("-1");
            foreach (DataRow oRow in roDsSelected.Tables[0].Rows)
                oIds.Append(",").Append(System.Convert.ToInt32(oRow["IDOC_ID"]));
            return oTools.GetData(oTools.Native, new[] { DOCUMENT_DETAILS + "(" + oIds + ")" }, ref roDsDetails, ref rsErr);
        }
    }
}
