using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Shared;

namespace PartMasterApp
{
    internal static class Program
    {
        /// <summary>
        /// Signs in the login name of the settings (a plain stand-in: no password service; the user must
        /// exist in USER_MSTR) and builds the session the module's screens are handed.
        /// </summary>
        internal static Tools SignIn(string rsConnection, string rsLoginName, ref string rsErr)
        {
            // The screens of the session run under Mono's WinForms: see ModalDialogs.
            ModalDialogs.Install();
            var oTools = new Tools();
            oTools.ApplicationName = "Part Master";
            oTools.ApplicationPath = Application.StartupPath;
            oTools.LocalUserAppDataPath = Application.LocalUserAppDataPath;
            oTools.ServerURL = rsConnection;
            oTools.LocalServerID = 1;
            oTools.sLogin_ID = rsLoginName;
            oTools.Initilise();

            string sUserName = string.Empty;
            if (oTools.GetFieldValue("USER_NAME", "USER_MSTR", "LOGIN_NAME = '" + oTools.CompileSQL(rsLoginName) + "'", ref sUserName, ref rsErr) != Enumerators.ReturnCodes.eSuccess)
                return null;
            if (sUserName.Length == 0)
            {
                rsErr = "The user '" + rsLoginName + "' does not exist.";
                return null;
            }
            oTools.LoginName = rsLoginName;
            oTools.UserName = sUserName;
            oTools.ServerID = 1;
            oTools.MainServerID = 1;
            oTools.LogOnServerID = 1;
            oTools.LogOnServerName = "localhost";
            oTools.LogID = 1;
            oTools.sToken = Guid.NewGuid().ToString();
            oTools.miPlantID = int.Parse(Tools.Setting("PlantId", "PARTMASTER_PLANT") ?? "1");
            // The session's local date and time formats are the machine's: the module writes dates in them and reads
            // them back with the current culture (e.g. SENT_DATE in frmPartWorkspace.DisplayPartDetails).
            System.Globalization.DateTimeFormatInfo oFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
            oTools.sLocalDateFormat = oFormat.ShortDatePattern;
            oTools.sLocalTimeFormat = oFormat.ShortTimePattern;
            oTools.sLocalDateTimeFormat = oFormat.ShortDatePattern + " " + oFormat.ShortTimePattern;
            // The part module is part of this product: its callers may create parts (frmRelatedParts).
            oTools.IntegratePart = 1;
            // The shell answers for the process-structure module: the part search shows PROCESS_EXISTS and offers the structure.
            oTools.IntegrateProcessStructure = 1;
            WBizLogics.CAccessGateway.moTools = oTools;
            WBizLogics.CAccessGateway.msLoginName = oTools.LoginName;
            WBizLogics.CAccessGateway.miPlantID = oTools.miPlantID;
            return oTools;
        }

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string sErr = string.Empty;
            Tools oTools = SignIn(Tools.Setting("PartMaster", "PARTMASTER_DB"), Tools.Setting("LoginName", "PARTMASTER_LOGIN"), ref sErr);
            if (oTools == null)
            {
                MessageBox.Show("Sign-in failed: " + sErr, "Part Master", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Environment.Exit(1);
            }
            Application.Run(new frmShell(oTools));
        }
    }
}
