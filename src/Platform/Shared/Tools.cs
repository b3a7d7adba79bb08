using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using TSqlOnPostgres;

namespace Shared
{
    /// <summary>
    /// The signed-in session and the data gateway of the product: every module runs its SQL
    /// through GetData / ExecuteSQL, and asks the shell for what other modules show through the
    /// HostRequest event.
    /// </summary>
    public class Tools
    {
        #region Session

        public string ApplicationName { get; set; }
        public string ApplicationPath { get; set; }
        public string LocalUserAppDataPath { get; set; }
        /// <summary>The database server: the connection string of the product's database.</summary>
        public dynamic ServerURL { get; set; }
        public dynamic ProxyURL { get; set; }
        public dynamic ProxyUserName { get; set; }
        public dynamic ProxyPassword { get; set; }
        public dynamic LocalServerID { get; set; }
        public dynamic sLogin_ID { get; set; }
        public string LoginName { get; set; }
        public dynamic UserName { get; set; }
        public object ServerID { get; set; }
        public dynamic LogID { get; set; }
        public int MainServerID { get; set; }
        public dynamic LogOnServerID { get; set; }
        public dynamic LogOnServerName { get; set; }
        public dynamic ServerConnectionMode { get; set; }
        public dynamic sToken { get; set; }
        public dynamic NextIdleTime { get; set; }
        public dynamic MainWindowHandle { get; set; }
        public dynamic oFrmReloginShared { get; set; }
        public IShowObject oIShowObj { get; set; }
        public IPartWorkspace oPartWKSpace { get; set; }
        public Tools oToolsShared { get; set; }
        public int RunningOnThread { get; set; }
        public int miPlantID { get; set; }
        public string sLocalDateFormat { get; set; } = "dd/MM/yyyy";
        public object sLocalTimeFormat { get; set; } = "HH:mm";
        public string sLocalDateTimeFormat { get; set; } = "dd/MM/yyyy HH:mm";
        public int IntegratePart { get; set; }
        public int IntegrateBOM { get; set; }
        public int IntegrateProcessStructure { get; set; }
        /// <summary>-1: mails are sent; any other value suppresses them.</summary>
        public int SuppressMails { get; set; } = -1;
        public int WSActiveForm { get; set; }
        public int PanelWidth { get; set; } = 400;
        public int WSViewPanelWidth { get; set; } = 600;
        public int WSDefaultView_WFPaneWidth { get; set; } = 600;
        public int iPartAsyncCallCount { get; set; }

        /// <summary>The handle the gateway calls run on: set by Initilise from ServerURL.</summary>
        public object Native { get; private set; }

        public enum RefreshWS { Parts, WorkFlow }
        public enum SysConfig_FieldName { SEARCH_RESULTS }
        public enum ViewLoadedFor { FROM_WORKSPACE }
        public enum ViewPublicFlag { Private = 0, Public = 1 }
        public enum ViewType { Part = 2 }

        public class ToolsArgs : EventArgs
        {
            public string Message;
        }
        public delegate void DelegateCallLights(object sender, ToolsArgs e);
        /// <summary>Raised while a query runs (Message set) and when it ends (Message null).</summary>
        public event DelegateCallLights CallLights;

        /// <summary>Raised by Msg: a status text for the shell, or null to clear it.</summary>
        public event EventHandler<ToolsArgs> StatusMessage;

        /// <summary>What this module asks of the shell and the other modules (BOM, documents, CR, help, refresh).</summary>
        public event EventHandler<HostRequestEventArgs> HostRequest;

        public void Initilise()
        {
            Native = ServerURL == null ? null : (object)(string)ServerURL;
            if (string.IsNullOrEmpty(LocalUserAppDataPath)) return;
            Directory.CreateDirectory(Path.Combine(LocalUserAppDataPath, "Cache"));
        }

        #endregion

        #region Data gateway

        // The open transaction of DBTransaction("B"); statements run in it until "C" or "R".
        private NpgsqlConnection oTranConnection;
        private NpgsqlTransaction oTransaction;

        public string CompileSQL(string rsText)
        {
            return (rsText ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Strips the leading "*," of a statement element and adapts the T-SQL to the database.
        /// </summary>
        public static string PrepareStatement(string rsSql)
        {
            string sSql = rsSql.TrimStart();
            if (sSql.StartsWith("*,")) sSql = sSql.Substring(2);
            return TSqlTranslator.Translate(sSql);
        }

        private NpgsqlConnection OpenConnection(object roNative, out bool rbOwned)
        {
            if (oTransaction != null)
            {
                rbOwned = false;
                return oTranConnection;
            }
            string sConnection = roNative as string ?? Native as string;
            if (string.IsNullOrEmpty(sConnection))
                throw new InvalidOperationException("No database server is set for this session.");
            var oConnection = new NpgsqlConnection(sConnection);
            oConnection.Open();
            rbOwned = true;
            return oConnection;
        }

        /// <summary>
        /// Runs each non-null element; every result set becomes the next table of a new DataSet, in order,
        /// which comes back in roDs as from the product's server (a caller reloading into the same variable,
        /// e.g. the part workspace, reads the new result as Tables[0]). Returns 1, or -1 with the error in rsErr.
        /// </summary>
        public int GetData(object roNative, string[] rsSql, ref DataSet roDs, ref string rsErr)
        {
            bool bOwned = false;
            NpgsqlConnection oConnection = null;
            try
            {
                RaiseCallLights("Loading");
                DataSet oDs = new DataSet();
                oConnection = OpenConnection(roNative, out bOwned);
                foreach (string sStmt in rsSql)
                {
                    if (string.IsNullOrWhiteSpace(sStmt)) continue;
                    using (var oCommand = new NpgsqlCommand(PrepareStatement(sStmt), oConnection, oTransaction))
                    using (NpgsqlDataReader oReader = oCommand.ExecuteReader())
                    {
                        do
                        {
                            if (oReader.FieldCount > 0) oDs.Tables.Add(ReadTable(oReader, oDs));
                        } while (oReader.NextResult());
                    }
                }
                roDs = oDs;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                if (bOwned) oConnection.Dispose();
                RaiseCallLights(null);
            }
        }

        private static DataTable ReadTable(NpgsqlDataReader roReader, DataSet roDs)
        {
            string sName = "Table";
            for (int i = 1; roDs.Tables.Contains(sName); i++) sName = "Table" + i;
            var oTable = new DataTable(sName);
            for (int i = 0; i < roReader.FieldCount; i++)
            {
                // Unquoted names come back folded to lower case; the product's names are upper case.
                string sColumn = roReader.GetName(i).ToUpperInvariant();
                string sUnique = sColumn;
                for (int j = 1; oTable.Columns.Contains(sUnique); j++) sUnique = sColumn + j;
                oTable.Columns.Add(sUnique, roReader.GetFieldType(i));
            }
            var aValues = new object[roReader.FieldCount];
            oTable.BeginLoadData();
            while (roReader.Read())
            {
                roReader.GetValues(aValues);
                oTable.Rows.Add(aValues);
            }
            oTable.EndLoadData();
            oTable.AcceptChanges();
            return oTable;
        }

        /// <summary>Runs each non-null element in one transaction. Returns 1, or -1 with the error in rsErr.</summary>
        public int ExecuteSQL(object roNative, string[] rsSql, ref string[] rsResult, ref string rsErr)
        {
            bool bOwned = false;
            NpgsqlConnection oConnection = null;
            NpgsqlTransaction oOwnTransaction = null;
            try
            {
                oConnection = OpenConnection(roNative, out bOwned);
                if (bOwned) oOwnTransaction = oConnection.BeginTransaction();
                foreach (string sStmt in rsSql)
                {
                    if (string.IsNullOrWhiteSpace(sStmt)) continue;
                    using (var oCommand = new NpgsqlCommand(PrepareStatement(sStmt), oConnection, oTransaction ?? oOwnTransaction))
                        oCommand.ExecuteNonQuery();
                }
                if (oOwnTransaction != null) oOwnTransaction.Commit();
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                if (bOwned) oConnection.Dispose();
            }
        }

        /// <summary>
        /// Runs one PostgreSQL statement whose values are the parameters $1, $2, ... (the modules' own SQL);
        /// its result sets become the next tables of roDs. Returns 1, or -1 with the error in rsErr.
        /// </summary>
        public int Query(string rsSql, ref DataSet roDs, ref string rsErr, params object[] raValues)
        {
            bool bOwned = false;
            NpgsqlConnection oConnection = null;
            try
            {
                if (roDs == null) roDs = new DataSet();
                oConnection = OpenConnection(Native, out bOwned);
                using (NpgsqlCommand oCommand = Command(rsSql, oConnection, raValues))
                using (NpgsqlDataReader oReader = oCommand.ExecuteReader())
                {
                    do
                    {
                        if (oReader.FieldCount > 0) roDs.Tables.Add(ReadTable(oReader, roDs));
                    } while (oReader.NextResult());
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                if (bOwned) oConnection.Dispose();
            }
        }

        /// <summary>Runs one PostgreSQL statement with parameters $1, $2, ...; returns the rows it changed, or -1 with the error in rsErr.</summary>
        public int Execute(string rsSql, ref string rsErr, params object[] raValues)
        {
            bool bOwned = false;
            NpgsqlConnection oConnection = null;
            try
            {
                oConnection = OpenConnection(Native, out bOwned);
                using (NpgsqlCommand oCommand = Command(rsSql, oConnection, raValues))
                    return oCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                if (bOwned) oConnection.Dispose();
            }
        }

        private NpgsqlCommand Command(string rsSql, NpgsqlConnection roConnection, object[] raValues)
        {
            var oCommand = new NpgsqlCommand(rsSql, roConnection, oTransaction);
            foreach (object oValue in raValues)
                oCommand.Parameters.Add(new NpgsqlParameter { Value = oValue ?? DBNull.Value });
            return oCommand;
        }

        /// <summary>"B" begins, "C" commits, "R" rolls back the transaction the gateway calls then run in.</summary>
        public int DBTransaction(string rsAction, ref string rsErr)
        {
            try
            {
                switch (rsAction)
                {
                    case "B":
                        bool bOwned;
                        oTranConnection = OpenConnection(Native, out bOwned);
                        oTransaction = oTranConnection.BeginTransaction();
                        break;
                    case "C":
                    case "R":
                        if (oTransaction == null) throw new InvalidOperationException("No transaction is open.");
                        if (rsAction == "C") oTransaction.Commit(); else oTransaction.Rollback();
                        oTranConnection.Dispose();
                        oTransaction = null;
                        oTranConnection = null;
                        break;
                    default:
                        throw new ArgumentException("Unknown transaction action " + rsAction);
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        public Enumerators.ReturnCodes GetFieldValue(string rsField, string rsTable, string rsWhere, ref string rsValue, ref string rsErr)
        {
            string sSql = "SELECT " + rsField + " FROM " + rsTable + (string.IsNullOrWhiteSpace(rsWhere) ? "" : " WHERE " + rsWhere);
            return GetSingleValue(sSql, ref rsValue, ref rsErr) == 1 ? Enumerators.ReturnCodes.eSuccess : Enumerators.ReturnCodes.eUnexpected;
        }

        /// <summary>The first column of the first row of a query; an empty value when no row comes back.</summary>
        public int GetSingleValue(string rsSql, ref string rsValue, ref string rsErr)
        {
            DataSet oDs = null;
            if (GetData(Native, new[] { rsSql }, ref oDs, ref rsErr) != 1) return -1;
            rsValue = oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 ? oDs.Tables[0].Rows[0][0].ToString() : string.Empty;
            return 1;
        }

        /// <summary>The database server's time, as text that DateTime.Parse and SQL both take.</summary>
        public int GetDate(ref string rsDate, ref string rsErr)
        {
            string sNow = string.Empty;
            if (GetSingleValue("SELECT to_char(LOCALTIMESTAMP, 'YYYY/MM/DD HH24:MI:SS')", ref sNow, ref rsErr) != 1) return -1;
            rsDate = sNow;
            return 1;
        }

        /// <summary>
        /// Runs the statements on a worker thread; the result goes to the receiver the load type names
        /// (PwkSpace: oPartWKSpace.FillPartWorkSpace).
        /// </summary>
        public void GetDataAsync(object roNative, string[] rsSql, ref DataSet roDs, ref string rsToken, Enumerators.AsyncDataLoad reLoad)
        {
            IPartWorkspace oReceiver = oPartWKSpace;
            ThreadPool.QueueUserWorkItem(delegate
            {
                DataSet oDs = null;
                string sErr = string.Empty;
                if (GetData(roNative, rsSql, ref oDs, ref sErr) != 1)
                {
                    ErrorLog(sErr, sErr, "GetDataAsync", "Tools", "Shared");
                    return;
                }
                if (reLoad != Enumerators.AsyncDataLoad.PwkSpace || oReceiver == null) return;
                // The receiver is a window: its data is handed over on its own thread.
                var oWindow = oReceiver as System.ComponentModel.ISynchronizeInvoke;
                if (oWindow != null && oWindow.InvokeRequired)
                    oWindow.BeginInvoke(new Action<DataSet>(oReceiver.FillPartWorkSpace), new object[] { oDs });
                else
                    oReceiver.FillPartWorkSpace(oDs);
            });
        }

        public string get_SysConfigData(SysConfig_FieldName reField)
        {
            string sValue = string.Empty, sErr = string.Empty;
            if (GetFieldValue(reField.ToString(), "SYS_CONFIG", null, ref sValue, ref sErr) != Enumerators.ReturnCodes.eSuccess)
                throw new Exception(sErr);
            return sValue;
        }

        #endregion

        #region Messages, errors and files

        /// <summary>A setting of the program: the environment variable when it is set, else App.config.</summary>
        public static string Setting(string rsKey, string rsEnvironment)
        {
            string sValue = Environment.GetEnvironmentVariable(rsEnvironment);
            if (!string.IsNullOrEmpty(sValue)) return sValue;
            if (rsKey == "PartMaster") return System.Configuration.ConfigurationManager.ConnectionStrings[rsKey]?.ConnectionString;
            return System.Configuration.ConfigurationManager.AppSettings[rsKey];
        }

        public void Msg(string rsText)
        {
            StatusMessage?.Invoke(this, new ToolsArgs { Message = rsText });
        }

        public void Msg()
        {
            Msg(null);
        }

        /// <summary>The translation of a numbered screen text from the catalogue ("L_" + number), else the text the caller gives.</summary>
        public string GetMessage(string rsText, int riMessageId, bool rbIsError)
        {
            string sText = WMsg.MsgManager.Find("L_" + riMessageId);
            return sText ?? rsText;
        }

        /// <summary>
        /// Puts the catalogue's texts for a screen on its controls: an entry "FormID.ControlName" replaces
        /// that control's text.
        /// </summary>
        public void Localize(Form roForm, Enumerators.FormID reFormId)
        {
            foreach (Control oControl in AllControls(roForm))
            {
                string sText = WMsg.MsgManager.Find(reFormId + "." + oControl.Name);
                if (sText != null) oControl.Text = sText;
            }
        }

        private static IEnumerable<Control> AllControls(Control roParent)
        {
            foreach (Control oChild in roParent.Controls)
            {
                yield return oChild;
                foreach (Control oGrandChild in AllControls(oChild)) yield return oGrandChild;
            }
        }

        /// <summary>The text repeated the given number of times.</summary>
        public object GetString(string rsText, int riCount)
        {
            return new System.Text.StringBuilder().Insert(0, rsText, riCount).ToString();
        }

        public void ErrorLog(string rsDetails, string rsMessage, string rsMethod, string rsForm, string rsModule)
        {
            string sLine = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\t" + LoginName + "\t" + rsModule + "." + rsForm + "." + rsMethod + "\t" + rsMessage + Environment.NewLine + rsDetails + Environment.NewLine;
            System.Diagnostics.Trace.TraceError(sLine);
            try
            {
                string sFolder = string.IsNullOrEmpty(LocalUserAppDataPath) ? Path.GetTempPath() : LocalUserAppDataPath;
                Directory.CreateDirectory(sFolder);
                lock (typeof(Tools)) File.AppendAllText(Path.Combine(sFolder, "ErrorLog.txt"), sLine);
            }
            catch (IOException) { }
        }

        /// <summary>True when the file can be opened for writing (not read-only, not open elsewhere).</summary>
        public bool CanWrite(string rsFile, ref string rsErr)
        {
            try
            {
                using (new FileStream(rsFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                return true;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return false;
            }
        }

        public int GetFileSize(string rsFile, ref double rdSize, ref string rsErr)
        {
            try
            {
                rdSize = new FileInfo(rsFile).Length;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        public static bool IsNumeric(object roValue)
        {
            return roValue != null && IsNumeric(roValue.ToString());
        }

        public static bool IsNumeric(string rsValue)
        {
            double dValue;
            return double.TryParse(rsValue, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out dValue);
        }

        #endregion

        #region Requests to the shell and the other modules

        private object Ask(string rsRequest, params object[] raArgs)
        {
            var oArgs = new HostRequestEventArgs(rsRequest, raArgs);
            // A worker thread's copy asks through the session it was copied from.
            EventHandler<HostRequestEventArgs> oHandler = HostRequest ?? (oToolsShared != null ? oToolsShared.HostRequest : null);
            oHandler?.Invoke(this, oArgs);
            return oArgs.Result;
        }

        public void ShowBOMDetails(int riCategoryGenoKey, int riGenoKey, int riBomId, int riPartId) { Ask("ShowBOMDetails", riCategoryGenoKey, riGenoKey, riBomId, riPartId); }
        public void ShowDocDetails(int riDocId) { Ask("ShowDocDetails", riDocId); }
        public void ShowDocSearch(ref DataSet roDs) { roDs = Ask("ShowDocSearch", roDs) as DataSet ?? roDs; }
        public void Show_Cn(int riCnId, int riType) { Ask("Show_Cn", riCnId, riType); }
        public void Show_FactoryOrder(int riOrderId, string rsOrderNo) { Ask("Show_FactoryOrder", riOrderId, rsOrderNo); }
        public void ReviseDocs(DataTable roDocs) { Ask("ReviseDocs", roDocs); }
        public void RaisePartCR_Event(int riPartId, int riType) { Ask("RaisePartCR", riPartId, riType); }
        public void FastTrakPartCR_Event(int riPartId, int riType) { Ask("FastTrakPartCR", riPartId, riType); }
        public void FastTrakDocumentCR_Event(int riDocId, int riType) { Ask("FastTrakDocumentCR", riDocId, riType); }
        public void ShowHelp_Event() { Ask("ShowHelp"); }
        public void RefreshWorkspace_Event(RefreshWS reWhat, int riCount, int riUnread, int riFolderId, bool rbRefresh) { Ask("RefreshWorkspace", reWhat, riCount, riUnread, riFolderId, rbRefresh); }

        private void RaiseCallLights(string rsText)
        {
            CallLights?.Invoke(this, new ToolsArgs { Message = rsText });
        }

        #endregion
    }

    /// <summary>A request of the module to the shell: its name, its arguments, and what the shell hands back.</summary>
    public class HostRequestEventArgs : EventArgs
    {
        public string Request { get; private set; }
        public object[] Args { get; private set; }
        public object Result { get; set; }
        public HostRequestEventArgs(string rsRequest, object[] raArgs) { Request = rsRequest; Args = raArgs; }
    }

    /// <summary>The shell's display of other modules' objects (process structures).</summary>
    public interface IShowObject
    {
        void ViewProcessStructureDetails(int riPartId);
        void CreateProcessStructureFromPartSearch(int riPartId, string rsProcessExists, string rsPartNo, string rsPartDesc, string rsUom);
    }

    /// <summary>The part workspace pane the shell hosts.</summary>
    public interface IPartWorkspace
    {
        void AddMenuItem();
        void DisplayPartDetails();
        void FillPartWorkSpace(DataSet roDs);
    }
}
