using System;
using System.Data;
using System.IO;
using Shared;
using Workflow;

namespace FileManager
{
    /// <summary>
    /// The files of the file vault (FILE_STORE: FILE_ID, FILE_NAME): genealogy icons, views and import scripts are kept in
    /// FILE_DATA; document files in the document folder (setting DocumentFolder, env PARTMASTER_DOCS) under FILE_PATH.
    /// </summary>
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
                DataTable oFile = WFDb.Table(oTools, "SELECT file_name, file_data, file_path FROM file_store WHERE file_id = $1", riFileId);
                string sKept = oFile.Rows.Count == 0 ? null : FolderFile(oTools, oFile.Rows[0]["FILE_PATH"]);
                if (oFile.Rows.Count == 0 || (sKept == null && oFile.Rows[0]["FILE_DATA"] == DBNull.Value) || (sKept != null && !File.Exists(sKept)))
                    throw new Exception("The file " + riFileId + " is not in the file vault.");
                string sPath = rsLocalPath.Replace('\\', Path.DirectorySeparatorChar);
                string sFolder = Path.GetDirectoryName(sPath);
                if (!string.IsNullOrEmpty(sFolder)) Directory.CreateDirectory(sFolder);
                if (sKept != null) File.Copy(sKept, sPath, true);
                else File.WriteAllBytes(sPath, (byte[])oFile.Rows[0]["FILE_DATA"]);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Copy", "FileManager", "FileManager");
            }
        }

        /// <summary>The document folder: the setting DocumentFolder (env PARTMASTER_DOCS, default "documents"), relative to the program folder.</summary>
        public static string DocumentFolder(Tools roTools)
        {
            string sFolder = Tools.Setting("DocumentFolder", "PARTMASTER_DOCS");
            if (string.IsNullOrWhiteSpace(sFolder)) sFolder = "documents";
            if (!Path.IsPathRooted(sFolder))
                sFolder = Path.Combine(string.IsNullOrEmpty(roTools.ApplicationPath) ? AppDomain.CurrentDomain.BaseDirectory : roTools.ApplicationPath, sFolder);
            Directory.CreateDirectory(sFolder);
            return sFolder;
        }

        /// <summary>The full name of a vault file kept in the document folder (its FILE_PATH), or null when it is kept in FILE_DATA.</summary>
        public static string FolderFile(Tools roTools, object roFilePath)
        {
            string sPath = WFDb.Text(roFilePath);
            return sPath.Length == 0 ? null : Path.Combine(DocumentFolder(roTools), sPath.Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Keeps a local file as a document file in the document folder (FILE_PATH "file id/file name"): it replaces the file
        /// of vault file riFileId when that exists, else it is a new vault file (riFileId set). 1, or -1 with rsErr.
        /// </summary>
        public int Store(ref int riFileId, string rsLocalPath, ref string rsErr)
        {
            try
            {
                string sName = Path.GetFileName(rsLocalPath);
                int iFileId = riFileId > 0 && WFDb.Scalar(oTools, "SELECT 1 FROM file_store WHERE file_id = $1", riFileId) != null ? riFileId
                    : WFDb.Int(oTools, -1, "INSERT INTO file_store (file_name, created_by, created_on) VALUES ($1, $2, LOCALTIMESTAMP) RETURNING file_id",
                        sName, oTools.LoginName ?? string.Empty);
                string sOld = FolderFile(oTools, WFDb.Scalar(oTools, "SELECT file_path FROM file_store WHERE file_id = $1", iFileId));
                string sPath = iFileId + "/" + sName;
                string sTarget = FolderFile(oTools, sPath);
                Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
                File.Copy(rsLocalPath, sTarget, true);
                if (sOld != null && sOld != sTarget && File.Exists(sOld)) File.Delete(sOld);
                WFDb.Exec(oTools, "UPDATE file_store SET file_name = $2, file_path = $3, file_data = NULL, created_by = $4, created_on = LOCALTIMESTAMP WHERE file_id = $1",
                    iFileId, sName, sPath, oTools.LoginName ?? string.Empty);
                riFileId = iFileId;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Store", "FileManager", "FileManager");
                return -1;
            }
        }

        /// <summary>Removes a vault file with its file in the document folder; rdSize: the bytes freed. 1, or -1 with rsErr.</summary>
        public int Remove(int riFileId, ref decimal rdSize, ref string rsErr)
        {
            try
            {
                DataTable oFile = WFDb.Table(oTools, "SELECT COALESCE(octet_length(file_data), 0) AS file_size, file_path FROM file_store WHERE file_id = $1", riFileId);
                if (oFile.Rows.Count == 0) return 1;
                string sKept = FolderFile(oTools, oFile.Rows[0]["FILE_PATH"]);
                rdSize = sKept != null && File.Exists(sKept) ? new FileInfo(sKept).Length : Convert.ToDecimal(oFile.Rows[0]["FILE_SIZE"]);
                WFDb.Exec(oTools, "DELETE FROM file_store WHERE file_id = $1", riFileId);
                if (sKept != null && File.Exists(sKept))
                {
                    File.Delete(sKept);
                    if (Directory.GetFileSystemEntries(Path.GetDirectoryName(sKept)).Length == 0) Directory.Delete(Path.GetDirectoryName(sKept));
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Remove", "FileManager", "FileManager");
                return -1;
            }
        }
    }
}
