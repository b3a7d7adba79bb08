using System;
using System.Data;
using Shared;

namespace LevelManager
{
    /// <summary>Genealogy (classification tree) look-ups: node strings and keys, paths, the default task genealogy.</summary>
    public class LevelTools
    {
        private readonly Tools oTools;

        public LevelTools(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>The GENEALOGY_STRING of a node of the object type: 1, 0 when there is no such node, -1 on error.</summary>
        public int Get_Genealogy_String(Enumerators.Objects reObject, int riGenoKey, ref string rsGenealogyString, ref string rsErr)
        {
            try
            {
                DataSet oDs = null;
                if (oTools.Query("SELECT genealogy_string FROM genealogy WHERE geno_key = $1 AND object = $2", ref oDs, ref rsErr, riGenoKey, (int)reObject) != 1)
                    return -1;
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    rsErr = "The genealogy " + riGenoKey + " does not exist.";
                    return 0;
                }
                rsGenealogyString = oDs.Tables[0].Rows[0][0].ToString();
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "Get_Genealogy_String", ref rsErr);
            }
        }

        /// <summary>
        /// The GENO_KEY of the node of the object type with this genealogy string (or display string),
        /// compared without case: 1, 0 when there is no such node, -1 on error.
        /// </summary>
        public int Get_Genealogy_Key(Enumerators.Objects reObject, ref int riGenoKey, string rsGenealogyString, ref string rsErr)
        {
            try
            {
                DataSet oDs = null;
                string sSql = "SELECT geno_key FROM genealogy WHERE object = $1"
                            + " AND (upper(trim(genealogy_string)) = upper(trim($2)) OR upper(trim(gen_str_disp_style_code)) = upper(trim($2)))"
                            + " ORDER BY (upper(trim(genealogy_string)) = upper(trim($2))) DESC, geno_key LIMIT 1";
                if (oTools.Query(sSql, ref oDs, ref rsErr, (int)reObject, rsGenealogyString ?? string.Empty) != 1) return -1;
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    rsErr = "The genealogy '" + rsGenealogyString + "' does not exist.";
                    return 0;
                }
                riGenoKey = Convert.ToInt32(oDs.Tables[0].Rows[0][0]);
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "Get_Genealogy_Key", ref rsErr);
            }
        }

        /// <summary>The genealogy node parts made from WBS tasks go to (CONFIG_LEVEL); 0 when none is set. 1, or -1 on error.</summary>
        public int GetDefaultTaskGenealogy(ref int riGenoKey, ref string rsErr)
        {
            try
            {
                DataSet oDs = null;
                if (oTools.Query("SELECT COALESCE(MAX(default_task_geno_key), 0) FROM config_level", ref oDs, ref rsErr) != 1) return -1;
                riGenoKey = Convert.ToInt32(oDs.Tables[0].Rows[0][0]);
                return 1;
            }
            catch (Exception ex)
            {
                return Fail(ex, "GetDefaultTaskGenealogy", ref rsErr);
            }
        }

        /// <summary>
        /// The path of a node of the object type, root first: GENO_KEY, PARENT_GENO_KEY, LEVEL_NUMBER,
        /// LEVEL_CODE, LEVEL_DESCRIPTION, GENEALOGY_STRING, LEVEL_FIELD_NAME. 1, 0 when there is no such node, -1 on error.
        /// </summary>
        public int GetSelectedGenealogy(Enumerators.Objects reObject, int riGenoKey, ref DataTable roDt, ref string rsErr)
        {
            try
            {
                DataSet oDs = null;
                string sSql = "WITH RECURSIVE path AS ("
                            + "  SELECT g.*, 0 AS depth FROM genealogy g WHERE g.geno_key = $1 AND g.object = $2"
                            + "  UNION ALL"
                            + "  SELECT p.*, c.depth + 1 FROM path c JOIN genealogy p ON p.geno_key = c.parent_geno_key WHERE c.depth < 50)"
                            + " SELECT path.geno_key, path.parent_geno_key, path.level_number, path.level_code, path.level_description,"
                            + " path.genealogy_string, lm.level_field_name"
                            + " FROM path LEFT JOIN level_master lm ON lm.object = path.object AND lm.level_number = path.level_number"
                            + " ORDER BY path.depth DESC";
                if (oTools.Query(sSql, ref oDs, ref rsErr, riGenoKey, (int)reObject) != 1) return -1;
                roDt = oDs.Tables[0];
                oDs.Tables.Remove(roDt);
                roDt.TableName = "GENEALOGY";
                if (roDt.Rows.Count > 0) return 1;
                rsErr = "The genealogy " + riGenoKey + " does not exist.";
                return 0;
            }
            catch (Exception ex)
            {
                return Fail(ex, "GetSelectedGenealogy", ref rsErr);
            }
        }

        private int Fail(Exception roEx, string rsMethod, ref string rsErr)
        {
            rsErr = roEx.Message;
            oTools.ErrorLog(roEx.ToString(), roEx.Message, rsMethod, "LevelTools", "LevelManager");
            return -1;
        }
    }
}
