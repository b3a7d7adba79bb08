/*
 * Decides whether a login holds an access right on a genealogy node, granted either to the login
 * itself or to a group it belongs to. SM_CheckGenealogySecurity maps the requested access onto one
 * right column and counts matching grants in both tables. SM_CheckSecurity first resolves a part
 * id to its GENO_KEY in PART_MASTER and then delegates, and the DataSet overload runs that for
 * each row and writes the outcome back into the rows. Refusals and lookup failures both return
 * false, with the reason in rsErr.
 */
using System.Data;
using Shared;

namespace WSecurity
{
    /// <summary>
    /// Rights of a user on a genealogy node (SEC_GENEALOGY_USER, or SEC_GENEALOGY_USER_GRP through
    /// USERS_IN_GROUP); an object is checked on the node its GENO_KEY names.
    /// </summary>
    public class CSecurity
    {
        /// <summary>
        /// Several members share one right column, so Read, READ and CANVIEW are checked alike;
        /// NONE means no check at all.
        /// </summary>
        public enum SecurityAccess
        {
            NONE, Read, READ, CANVIEW, Create, GENEALOGY_CREATE, CANCREATEOTHERVERSION, Edit, Update, UPDATE, MODIFY,
            DELETE, PARTREVISE, PARTOBSOLETE, PARTREVOKE, Administrator
        }

        private Tools oTools;

        public CSecurity(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>The SEC_GENEALOGY_USER column that grants an access.</summary>
        private static string RightColumn(SecurityAccess eAccess)
        {
            switch (eAccess)
            {
                case SecurityAccess.Read: case SecurityAccess.READ: case SecurityAccess.CANVIEW: return "CAN_READ";
                case SecurityAccess.Create: case SecurityAccess.GENEALOGY_CREATE: case SecurityAccess.CANCREATEOTHERVERSION: return "CAN_CREATE";
                case SecurityAccess.DELETE: return "CAN_DELETE";
                case SecurityAccess.PARTREVISE: return "CAN_REVISE";
                case SecurityAccess.PARTOBSOLETE: return "CAN_OBSOLETE";
                case SecurityAccess.PARTREVOKE: return "CAN_REVOKE";
                case SecurityAccess.Administrator: return "CAN_ADMIN";
                // Every access not listed above, such as Edit, Update, UPDATE or MODIFY, is
                // checked against CAN_EDIT.
                default: return "CAN_EDIT";
            }
        }

        public bool SM_CheckGenealogySecurity(NucleusEnumerators.Nucleus_Objects eObject, int iGenoKey, string sLoginName, SecurityAccess eAccess, ref string rsErr)
        {
            // NONE is answered here, so it never reaches RightColumn or the database.
            if (eAccess == SecurityAccess.NONE) return true;
            string sColumn = RightColumn(eAccess), sLogin = oTools.CompileSQL(sLoginName), sCount = string.Empty;
            // The union yields two count rows, one for direct grants and one for group grants; a
            // grant in either is enough.
            string sSql = "SELECT COUNT(*) FROM SEC_GENEALOGY_USER WHERE GENO_KEY = " + iGenoKey + " AND LOGIN_NAME = '" + sLogin + "' AND " + sColumn + " = 1"
                + " UNION ALL SELECT COUNT(*) FROM SEC_GENEALOGY_USER_GRP G INNER JOIN USERS_IN_GROUP U ON U.GROUP_CODE = G.USER_GROUP_ID"
                + " WHERE G.GENO_KEY = " + iGenoKey + " AND U.LOGIN_NAME = '" + sLogin + "' AND G." + sColumn + " = 1";
            DataSet oDs = null;
            // A failed query returns false with the error left by GetData in rsErr, not the
            // missing-right message.
            if (oTools.GetData(oTools.Native, new[] { sSql }, ref oDs, ref rsErr) != 1) return false;
            foreach (DataRow oRow in oDs.Tables[0].Rows)
                if (System.Convert.ToInt64(oRow[0]) > 0) return true;
            rsErr = "You do not have the " + eAccess + " right on this genealogy.";
            return false;
        }

        public bool SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects eObject, int iObjectId, string sLoginName, SecurityAccess eAccess, ref string rsErr)
        {
            string sGenoKey = string.Empty;
            if (oTools.GetFieldValue("GENO_KEY", "PART_MASTER", "PART_ID = " + iObjectId, ref sGenoKey, ref rsErr) != Enumerators.ReturnCodes.eSuccess)
                return false;
            int iGenoKey;
            // An empty or non-numeric GENO_KEY is treated as a missing part.
            if (!int.TryParse(sGenoKey, out iGenoKey))
            {
                rsErr = "The part " + iObjectId + " does not exist.";
                return false;
            }
            return SM_CheckGenealogySecurity(eObject, iGenoKey, sLoginName, eAccess, ref rsErr);
        }

        /// <summary>Checks each OBJECT_ID row; sets its OBJECT_PERMISSION (1/0) and SEC_MESSAGE. True when all are allowed.</summary>
        public bool SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects eObject, ref DataSet roDsObjects, string sLoginName, SecurityAccess eAccess)
        {
            DataTable oTable = roDsObjects.Tables[0];
            // Result columns are added only when absent, so the same DataSet can be checked again
            // and its old values overwritten.
            if (!oTable.Columns.Contains("OBJECT_PERMISSION")) oTable.Columns.Add("OBJECT_PERMISSION", typeof(int));
            if (!oTable.Columns.Contains("SEC_MESSAGE")) oTable.Columns.Add("SEC_MESSAGE", typeof(string));
            bool bAll = true;
            foreach (DataRow oRow in oTable.Rows)
            {
                string sErr = string.Empty;
                bool bAllowed = SM_CheckSecurity(eObject, System.Convert.ToInt32(oRow["OBJECT_ID"]), sLoginName, eAccess, ref sErr);
                oRow["OBJECT_PERMISSION"] = bAllowed ? 1 : 0;
                oRow["SEC_MESSAGE"] = bAllowed ? string.Empty : sErr;
                // Every row is checked even after a refusal, so each row gets its own permission
                // and message.
                bAll &= bAllowed;
            }
            return bAll;
        }
    }
}
