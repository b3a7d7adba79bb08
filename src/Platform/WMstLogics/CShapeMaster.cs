/*
 * Builds one SHAPE_MASTER column list once and serves two lookups keyed on a shape id. Each method
 * takes the session's Tools from CAccessGateway.moTools and runs a $1-parameterised query through
 * DbHelp.Table. It wraps a copy of the result in a new DataSet with a fixed table name and hands
 * it back through roDs. On an exception, rsErr gets the message, the full text is logged, and roDs
 * is left as passed.
 */
using System;
using System.Data;
using System.Text;
using Shared;
using Utilities;

namespace WMstLogics
{
    /// <summary>Shapes (SHAPE_MASTER) and their unit conversions (SHAPE_CONV_TYPE), through the signed-in session.</summary>
    public class CShapeMaster
    {
        private static readonly string sShapeColumns = ShapeColumns();

        private static string ShapeColumns()
        {
            var oSql = new StringBuilder("SHAPE_ID, SHAPE_CODE, SHAPE_DESC, FORMULA, UOM_CODE AS SHAPE_UOM_CODE");
            // Each pass adds three columns for one dimension: for i = 1, DIMENSION1, then
            // CONSTANT1 with null turned into 0 and cast to integer, then DIM_VALUE_1 as an
            // always-null numeric column, giving 27 columns after the five fixed ones.
            for (int i = 1; i <= 9; i++)
                oSql.Append(", DIMENSION").Append(i).Append(", COALESCE(CONSTANT").Append(i).Append(", 0)::integer AS CONSTANT").Append(i)
                    .Append(", NULL::numeric AS DIM_VALUE_").Append(i);
            return oSql.ToString();
        }

        /// <summary>The shape's row: DIMENSION1-9 (names), CONSTANT1-9 (1 = the dimension is mandatory), DIM_VALUE_1-9 (empty).</summary>
        public void GetShapeDetails(int riShapeId, ref DataSet roDs, ref string rsErr)
        {
            Tools oTools = WBizLogics.CAccessGateway.moTools;
            try
            {
                DataSet oDs = new DataSet();
                // Copy yields a table that belongs to no DataSet, so Tables.Add accepts it.
                oDs.Tables.Add(DbHelp.Table(oTools, "SELECT " + sShapeColumns + " FROM shape_master WHERE shape_id = $1", riShapeId).Copy());
                oDs.Tables[0].TableName = "SHAPE_DETAILS";
                roDs = oDs;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetShapeDetails", "CShapeMaster", "WMstLogics");
            }
        }

        /// <summary>The shape's unit conversions: INPUT_UOM, CON_ID, CON_TYPE, CON_UOM, CON_FORMULA, CON_FACT.</summary>
        public void GetConversionTypes(int riShapeId, ref DataSet roDs, ref string rsErr)
        {
            Tools oTools = WBizLogics.CAccessGateway.moTools;
            try
            {
                DataSet oDs = new DataSet();
                oDs.Tables.Add(DbHelp.Table(oTools, "SELECT INPUT_UOM, CON_ID, CON_TYPE, CON_UOM, CON_FORMULA, CON_FACT FROM shape_conv_type WHERE shape_id = $1 ORDER BY con_id", riShapeId).Copy());
                oDs.Tables[0].TableName = "CONVERSION_TYPES";
                roDs = oDs;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "GetConversionTypes", "CShapeMaster", "WMstLogics");
            }
        }
    }
}
