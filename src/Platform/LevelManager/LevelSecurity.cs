/*
 * Answers whether a login may create documents at a genealogy node, either through a grant to the
 * login itself or through a grant to any group the login belongs to.
 */
using System;
using System.Data;
using Shared;

namespace LevelManager
{
    /// <summary>Rights on genealogy nodes (SEC_GENEALOGY_USER, or SEC_GENEALOGY_USER_GRP through USERS_IN_GROUP).</summary>
    public class LevelSecurity
    {
        private readonly Tools oTools;

        public LevelSecurity(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>1 when the user may create documents at the genealogy node, 0 when not, -1 on error.</summary>
        public int GetDocCreateAccess(string rsLoginName, int riGenoKey, ref string rsErr)
        {
            try
            {
                DataSet oDs = null;
                // Either EXISTS is enough, and logins are compared without case; the boolean is
                // cast to integer, so the query returns 1 or 0. A user with no direct row but in a
                // group with can_create 1 gets 1.
                string sSql = "SELECT (EXISTS (SELECT 1 FROM sec_genealogy_user su WHERE su.geno_key = $1 AND lower(su.login_name) = lower($2) AND su.can_create = 1)"
                            + " OR EXISTS (SELECT 1 FROM sec_genealogy_user_grp sg JOIN users_in_group ug ON ug.group_code = sg.user_group_id"
                            + "            WHERE sg.geno_key = $1 AND lower(ug.login_name) = lower($2) AND sg.can_create = 1))::integer";
                // A failed query returns -1, with rsErr as Query set it.
                if (oTools.Query(sSql, ref oDs, ref rsErr, riGenoKey, rsLoginName ?? string.Empty) != 1) return -1;
                return Convert.ToInt32(oDs.Tables[0].Rows[0][0]) == 1 ? 1 : 0;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetDocCreateAccess", "LevelSecurity", "LevelManager");
                return -1;
            }
        }
    }
}
