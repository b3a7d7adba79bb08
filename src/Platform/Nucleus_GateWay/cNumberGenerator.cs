using System;
using Shared;
using Workflow;

namespace Nucleus_GateWay
{
    /// <summary>The gateway's side of the number registry GENERATED_NUMBERS (shared with NumberGenerator.NumberGen): numbers used and freed by objects.</summary>
    public class cNumberGenerator
    {
        private const int STATUS_USED = 1, STATUS_DELETED = 2;
        private Tools oTools;

        public cNumberGenerator(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Marks the number used by the object (riObjectType: Nucleus_Objects value, 2 = part); a number the registry does not
        /// hold (typed by hand) is added as used. Successfull, or Failed with rsErr.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus UpdateNumberGenerationStatus(string rsNumber, int riObjectType, int riObjectId, ref string rsErr)
        {
            try
            {
                string sNumber = WFDb.Unescape(rsNumber).Trim();
                if (sNumber.Length == 0) throw new Exception("No number is given.");
                WFDb.InTransaction(oTools, delegate
                {
                    if (WFDb.Exec(oTools, "UPDATE generated_numbers SET status = $3, object_id = $4 WHERE number_value = $1 AND object_type = $2",
                            sNumber, riObjectType.ToString(), STATUS_USED, riObjectId) == 0)
                        WFDb.Exec(oTools, "INSERT INTO generated_numbers (number_value, template_id, object_type, object_id, status, created_by, created_on)"
                            + " VALUES ($1, NULL, $2, $3, $4, $5, LOCALTIMESTAMP)", sNumber, riObjectType.ToString(), riObjectId, STATUS_USED, oTools.LoginName ?? string.Empty);
                });
                return NucleusEnumerators.ReturnCode_Nucleus.Successfull;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "UpdateNumberGenerationStatus", "cNumberGenerator", "Nucleus_GateWay");
                return NucleusEnumerators.ReturnCode_Nucleus.Failed;
            }
        }

        /// <summary>Marks the number deleted (its object was deleted or renumbered); one the registry does not hold is added as deleted. Successfull, or Failed with rsErr.</summary>
        public NucleusEnumerators.ReturnCode_Nucleus MarkDeletedNumbers(string rsNumber, int riObjectType, ref string rsErr)
        {
            try
            {
                string sNumber = WFDb.Unescape(rsNumber).Trim();
                if (sNumber.Length == 0) throw new Exception("No number is given.");
                WFDb.InTransaction(oTools, delegate
                {
                    if (WFDb.Exec(oTools, "UPDATE generated_numbers SET status = $3 WHERE number_value = $1 AND object_type = $2", sNumber, riObjectType.ToString(), STATUS_DELETED) == 0)
                        WFDb.Exec(oTools, "INSERT INTO generated_numbers (number_value, template_id, object_type, object_id, status, created_by, created_on)"
                            + " VALUES ($1, NULL, $2, NULL, $3, $4, LOCALTIMESTAMP)", sNumber, riObjectType.ToString(), STATUS_DELETED, oTools.LoginName ?? string.Empty);
                });
                return NucleusEnumerators.ReturnCode_Nucleus.Successfull;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "MarkDeletedNumbers", "cNumberGenerator", "Nucleus_GateWay");
                return NucleusEnumerators.ReturnCode_Nucleus.Failed;
            }
        }
    }
}
