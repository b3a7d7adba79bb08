using System;
using System.Data;
using Shared;
using Workflow;

namespace Nucleus_GateWay
{
    /// <summary>Access rights of the gateway's objects: the login's rights on the object's genealogy node (SEC_GENEALOGY_USER, or through USERS_IN_GROUP).</summary>
    public class cSecurity
    {
        private Tools oTools;

        public cSecurity(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Checks the login's right reAccess (e.g. Part.Security.Edit / APPROVE) on the object riObjectId: a part genealogy node
        /// (the New Part screen passes the node a part is being made in, as it has no id yet) when a node has that key, else
        /// the part with that PART_ID (checked on its node).
        /// Successfull when the check ran: rsMessage empty and reGranted the right when allowed, rsMessage the refusal and
        /// reGranted None when not; Failed with rsMessage when it could not run.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus CheckSecurity<T>(int riObjectId, NucleusEnumerators.Nucleus_Objects reObject, T reAccess, string rsLogin,
            ref NucleusEnumerators.SecurityAccess reGranted, ref string rsMessage)
        {
            try
            {
                reGranted = NucleusEnumerators.SecurityAccess.None;
                string sAccess = reAccess.ToString().ToUpper();
                string sColumn;
                NucleusEnumerators.SecurityAccess eRight;
                switch (sAccess)
                {
                    case "APPROVE": sColumn = "CAN_APPROVE"; eRight = NucleusEnumerators.SecurityAccess.Approve; break;
                    case "DELETE": sColumn = "CAN_DELETE"; eRight = NucleusEnumerators.SecurityAccess.Delete; break;
                    case "CREATE": sColumn = "CAN_CREATE"; eRight = NucleusEnumerators.SecurityAccess.Create; break;
                    case "READ": sColumn = "CAN_READ"; eRight = NucleusEnumerators.SecurityAccess.Read; break;
                    default: sColumn = "CAN_EDIT"; eRight = NucleusEnumerators.SecurityAccess.Edit; break;
                }
                int iGenoKey = riObjectId;
                string sWhat;
                DataTable oNode = WFDb.Table(oTools, "SELECT genealogy_string FROM genealogy WHERE geno_key = $1 AND object = 2", riObjectId);
                if (oNode.Rows.Count > 0)
                    sWhat = "the genealogy " + WFDb.Text(oNode.Rows[0]["GENEALOGY_STRING"]);
                else
                {
                    DataTable oPart = WFDb.Table(oTools, "SELECT part_no, geno_key FROM part_master WHERE part_id = $1", riObjectId);
                    if (oPart.Rows.Count == 0)
                    {
                        rsMessage = "The " + reObject + " " + riObjectId + " does not exist.";
                        return NucleusEnumerators.ReturnCode_Nucleus.Failed;
                    }
                    iGenoKey = WFDb.Int(oPart.Rows[0]["GENO_KEY"], -1);
                    sWhat = "the part " + WFDb.Text(oPart.Rows[0]["PART_NO"]);
                }
                if (WFDb.HasRight(oTools, iGenoKey, rsLogin, sColumn))
                {
                    reGranted = eRight;
                    rsMessage = string.Empty;
                }
                else
                    rsMessage = "You do not have the " + eRight + " right on " + sWhat + ".";
                return NucleusEnumerators.ReturnCode_Nucleus.Successfull;
            }
            catch (Exception ex)
            {
                rsMessage = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "CheckSecurity", "cSecurity", "Nucleus_GateWay");
                return NucleusEnumerators.ReturnCode_Nucleus.Failed;
            }
        }
    }
}
