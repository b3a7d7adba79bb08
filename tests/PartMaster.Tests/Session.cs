using System;
using Shared;

namespace PartMaster.Tests
{
    /// <summary>Signs in to the test database the way the start does (PARTMASTER_DB names it).</summary>
    public static class Session
    {
        public static string Connection
        {
            get { return Environment.GetEnvironmentVariable("PARTMASTER_DB") ?? "Host=127.0.0.1;Port=54329;Username=partmaster;Password=partmaster;Database=partmaster"; }
        }

        public static Tools SignIn(string rsLogin = "admin")
        {
            string sErr = string.Empty;
            Tools oTools = PartMasterApp.Program.SignIn(Connection, rsLogin, ref sErr);
            if (oTools == null) throw new InvalidOperationException(sErr);
            return oTools;
        }

        /// <summary>Runs statements through the gateway, failing the test on an error.</summary>
        public static void Execute(Tools roTools, params string[] raSql)
        {
            string sErr = string.Empty;
            string[] aResult = null;
            if (roTools.ExecuteSQL(roTools.Native, raSql, ref aResult, ref sErr) != 1) throw new InvalidOperationException(sErr);
        }
    }
}
