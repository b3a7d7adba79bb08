using System;
using Shared;
using Utilities;

namespace WBizLogics
{
    /// <summary>BOM business logic: BOM categories are genealogy nodes of object 8 (GENEALOGY.OBJECT_CATEGORY = BOM_CATEGORY_ID).</summary>
    public class CBom
    {
        private const int OBJECT_BOM_CATEGORY = 8;

        /// <summary>The genealogy key of a BOM category (-1 when the category has no genealogy node).</summary>
        public CEnum.ReturnCodes GetBOMCategoryGenoKey(ref int riGenoKey, CEnum.BOMCategory reCategory, ref string rsErr)
        {
            Tools oTools = CAccessGateway.moTools;
            try
            {
                riGenoKey = DbHelp.ScalarInt(oTools, -1,
                    "SELECT geno_key FROM genealogy WHERE object = $1 AND object_category = $2 ORDER BY level_number, geno_key LIMIT 1", OBJECT_BOM_CATEGORY, (int)reCategory);
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetBOMCategoryGenoKey", "CBom", "WBizLogics");
                return CEnum.ReturnCodes.FAILURE;
            }
        }
    }
}
