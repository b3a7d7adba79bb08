using System;
using System.Data;
using System.IO;
using Shared;
using Workflow;

namespace FileManager
{
    /// <summary>The files of the file vault (FILE_STORE: FILE_ID, FILE_NAME, FILE_DATA): genealogy icons, document files.</summary>
    public class FileManager
    {
        private Tools oTools;

        public FileManager(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>Writes the vault file riFileId to rsLocalPath (its folder is made when missing); rsErr says why it could not.</summary>
        public void Copy(int riFileId, string rsLocalPath, ref string rsErr)
        {
            try
            {
                if (string.IsNullOrEmpty(rsLocalPath)) throw new Exception("No local file name is given.");
                DataTable oFile = WFDb.Table(oTools, "SELECT file_name, file_data FROM file_store WHERE file_id = $1", riFileId);
                if (oFile.Rows.Count == 0 || oFile.Rows[0]["FILE_DATA"] == DBNull.Value)
                    throw new Exception("The file " + riFileId + " is not in the file vault.");
                string sPath = rsLocalPath.Replace('\\', Path.DirectorySeparatorChar);
                string sFolder = Path.GetDirectoryName(sPath);
                if (!string.IsNullOrEmpty(sFolder)) Directory.CreateDirectory(sFolder);
                File.WriteAllBytes(sPath, (byte[])oFile.Rows[0]["FILE_DATA"]);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Copy", "FileManager", "FileManager");
            }
        }
    }
}
