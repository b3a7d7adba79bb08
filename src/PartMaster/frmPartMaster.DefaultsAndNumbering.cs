/*
 * Fills the part-property grid's backing table oDsPartpropCommon with defaults fetched for the
 * current part and genealogy key. It builds a part number from the selected genealogy's level
 * codes through NumberGenerator, and it handles the part type and unit of measure lookup dialogs,
 * which write the chosen values into the same table. DefaultPropAndSettings keeps the fetched
 * settings in oDsDefaultProperties, and FillPartType later reads IS_CONFIGURABLE from it, so its
 * filter only applies once the defaults have been loaded. The methods share state through grid
 * rows matched on FIELD_NAME and through the form fields iWFReq, iIsApprvlReqd, iIsAutoNum and
 * iPartLength. Each method catches its own exceptions, shows the message and logs it, and ignores
 * any failure of the logging itself.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Shared ;
using System.Windows.Forms.Design;
using System.Security.Cryptography;
using System.Resources;
using DevExpress.XtraTreeList.Nodes;

namespace PartMaster
	{
	public partial class frmPartMaster : System.Windows.Forms.Form
	{
		#region initialisation

        /// <summary>
        /// This procedure fetches and updates the default properties and setting from database 
        /// </summary>
        private void DefaultPropAndSettings()
        {
          

            // sMessage receives error text from the business and tools layers, and Temp receives
            // the single field value looked up for the part type further down.
            string sMessage = string.Empty;
            string[] actualFilters = new string[1];
            string sWhere=string.Empty;
            string Temp = string.Empty;
            int iPartTypeId = -1;
            int iProjectid = -1;
            Shared.Enumerators.ReturnCodes oRet = Shared.Enumerators.ReturnCodes.MethodFailed;
            WBizLogics.CPartMaster objPartMaster = new WBizLogics.CPartMaster();
            DataRow[] rws; // loop to update default value
            WBizLogics.CEnum.ReturnCodes oReturn = WBizLogics.CEnum.ReturnCodes.UnknownError;

            // The form's part id is copied into a local before the fetch, while the genealogy key
            // iPartGenKey is passed to the fetch as it is.
            int iPartId = iPartID;
            DataRow rw = null;
            try
            {
                // GetDefaultPropAndSettings fills oDsDefaultProperties by ref. Only a result of -1
                // is turned into an exception, so the catch below can show sMessage; any other
                // return code lets processing continue with whatever the dataset holds.
                if ((int)objPartMaster.GetDefaultPropAndSettings(iPartId, iPartGenKey, ref oDsDefaultProperties, ref sMessage) == -1)
                    throw (new Exception("Failed to get genealogy properties. " + sMessage));

                // Every default below is read from row 0 of table 0. If the dataset is null or
                // that table is empty, no grid row is touched and the workflow, approval,
                // auto-number and length fields keep their earlier values.
                if (oDsDefaultProperties != null && oDsDefaultProperties.Tables.Count > 0 && oDsDefaultProperties.Tables[0].Rows.Count > 0)
                {
                    //Is Workflow required
                    if (oDsDefaultProperties.Tables[0].Rows[0]["IS_WF_REQD"].ToString().Equals("1"))
                    {
                        // The flag is compared as text against "1", so a DBNull (which gives an
                        // empty string) or any other text falls into the else branch as "not
                        // required".
                        iWFReq = 1;
                        sWFTEAMNAME= oDsDefaultProperties.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                        // TryParse leaves iWFTEAMID at 0 when the team id is empty or not an
                        // integer, while the team name is still taken as text.
                        int.TryParse(oDsDefaultProperties.Tables[0].Rows[0]["WORK_FLOW_TEAM_ID"].ToString(),out iWFTEAMID);
                        // The workflow options panel is only usable when the part's genealogy asks
                        // for workflow.
                        pnlWorkflowOPtions.Enabled = true;
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_WF_REQD'");
                        // DefaultView.Table is the underlying table itself, so this Select ignores
                        // any sort or filter on the view and returns every row with this
                        // FIELD_NAME across all views and view types. Each of those rows is
                        // updated, not just the one on screen.
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                // Each Yes/No property keeps the text shown to the user in
                                // DEFAULT_VALUE and the stored code in DEFAULT_VALUE_INTERNAL. The
                                // two columns are always written together so they stay in step:
                                // "Yes" with 1, "No" with 0.
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "Yes";
                                rw["DEFAULT_VALUE_INTERNAL"] = 1;
                            }
                    }
                    else
                    {
                        // When workflow is off, the team id is reset to 0 and the options panel is
                        // disabled, so the user cannot set workflow options for this part.
                        iWFTEAMID = 0;
                        pnlWorkflowOPtions.Enabled = false;
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_WF_REQD'");
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "No";
                                rw["DEFAULT_VALUE_INTERNAL"] = 0;
                            }

                    }

                    //Is Design driven
                    if (oDsDefaultProperties.Tables[0].Rows[0]["IS_DESIGN_DRIVEN"].ToString().Equals("1"))
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_DESIGN_DRIVEN'");
                        // The design-driven flag follows the same rule: "1" in the defaults sets
                        // Yes/1 on every matching row, and anything else sets No/0. The flag
                        // overwrites values already in the grid.
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "Yes";
                                rw["DEFAULT_VALUE_INTERNAL"] = 1;
                            }
                    }
                    else
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_DESIGN_DRIVEN'");
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "No";
                                rw["DEFAULT_VALUE_INTERNAL"] = 0;
                            }
                    }
                    //Is Assmbly driven
                    if (oDsDefaultProperties.Tables[0].Rows[0]["IS_ASSEMBLY_DRIVEN"].ToString().Equals("1"))
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_ASSEMBLY_DRIVEN'");
                        // Assembly-driven is mapped the same way, overwriting any value already in
                        // the matching rows.
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "Yes";
                                rw["DEFAULT_VALUE_INTERNAL"] = 1;
                            }
                    }
                    else
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_ASSEMBLY_DRIVEN'");
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "No";
                                rw["DEFAULT_VALUE_INTERNAL"] = 0;
                            }
                    }

                    //Is Assembly
                    if (oDsDefaultProperties.Tables[0].Rows[0]["IS_ASSEMBLY"].ToString().Equals("1"))
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_ASSEMBLY'");
                        // IS_ASSEMBLY is first set from the genealogy defaults here. It can be
                        // overwritten further down by the part type's own IS_ASSEMBLY from
                        // PART_TYPE_MASTER whenever the defaults carry a PART_TYPE_ID.
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "Yes";
                                rw["DEFAULT_VALUE_INTERNAL"] = 1;
                            }
                    }
                    else
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_ASSEMBLY'");
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "No";
                                rw["DEFAULT_VALUE_INTERNAL"] = 0;
                            }
                    }
                    //Is configurable

                    if (oDsDefaultProperties.Tables[0].Rows[0]["IS_CONFIGURABLE"].ToString().Equals("1"))
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_CONFIGURABLE'");
                        // The configurable flag is written to the grid here. FillPartType reads
                        // the same column straight from oDsDefaultProperties, not from the grid.
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "Yes";
                                rw["DEFAULT_VALUE_INTERNAL"] = 1;
                            }
                    }
                    else
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_CONFIGURABLE'");
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "No";
                                rw["DEFAULT_VALUE_INTERNAL"] = 0;
                            }
                    }

                    //Is Appproval required
                    if (oDsDefaultProperties.Tables[0].Rows[0]["IS_APPROVAL_REQD"].ToString().Equals("1"))
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_APPROVAL_REQD'");
                        // iIsApprvlReqd becomes 1 only when the grid contains at least one
                        // IS_APPROVAL_REQD row. With no such row it keeps whatever value it held
                        // before this call.
                        if (rws.Length > 0)
                        {
                            iIsApprvlReqd = 1;
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "Yes";
                                rw["DEFAULT_VALUE_INTERNAL"] = 1;
                            }
                        }
                    }
                    else
                    {
                        // When approval is not required, iWFReq is cleared as well, even if the
                        // workflow check above set it to 1. This only works because the approval
                        // check runs after the workflow check, so moving this block earlier would
                        // let workflow stay on without approval.
                        iWFReq = 0;
                        iIsApprvlReqd = 0;
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_APPROVAL_REQD'");
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "No";
                                rw["DEFAULT_VALUE_INTERNAL"] = 0;
                            }
                    }

                    //Is CIR REF Required
                    if (oDsDefaultProperties.Tables[0].Rows[0]["IS_CIR_REF_REQD"].ToString().Equals("1"))
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_CIR_REF_REQD'");
                        // The reference-required flag gets the same Yes/1 or No/0 mapping and
                        // overwrites existing values.
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "Yes";
                                rw["DEFAULT_VALUE_INTERNAL"] = 1;
                            }
                    }
                    else
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_CIR_REF_REQD'");
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = "No";
                                rw["DEFAULT_VALUE_INTERNAL"] = 0;
                            }
                    }
                    // A DataRow field's ToString gives an empty string for DBNull, so the
                    // empty-string test is what decides here. Unlike the Yes/No flags, UOM is only
                    // filled into rows whose DEFAULT_VALUE is still empty, which keeps any value
                    // already loaded or entered.
                    string UOM = oDsDefaultProperties.Tables[0].Rows[0]["UOM"].ToString();
                    if (UOM != null && UOM != string.Empty)
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'UOM'");
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                // The row indexer returns DBNull rather than null for an unset
                                // value, so the Length test is the part that catches a missing
                                // value.
                                if (rw["DEFAULT_VALUE"] == null || rw["DEFAULT_VALUE"].ToString().Length == 0)
                                {
                                    // The display column gets the unit text and the internal
                                    // column gets its UOM_CODE. FillUOM writes the same pair when
                                    // the user picks a unit.
                                    rw["DEFAULT_VALUE"] = oDsDefaultProperties.Tables[0].Rows[0]["UOM"].ToString();
                                    rw["DEFAULT_VALUE_INTERNAL"] = oDsDefaultProperties.Tables[0].Rows[0]["UOM_CODE"].ToString();
                                }
                            }
                    }

                    // The short description is filled only into empty rows, and only its display
                    // column is set, because the description has no separate internal code.
                    if (oDsDefaultProperties.Tables[0].Rows[0]["PART_DESC"].ToString() != null && oDsDefaultProperties.Tables[0].Rows[0]["PART_DESC"].ToString() != string.Empty)
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'PART_DESC'");
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                if (rw["DEFAULT_VALUE"] == null || rw["DEFAULT_VALUE"].ToString().Length == 0)
                                {
                                    rw["DEFAULT_VALUE"] = oDsDefaultProperties.Tables[0].Rows[0]["PART_DESC"].ToString();
                                }
                            }
                    }
                    // The long description follows the same fill-if-empty rule as the short
                    // description.
                    if (oDsDefaultProperties.Tables[0].Rows[0]["PART_LONG_DESC"].ToString() != null && oDsDefaultProperties.Tables[0].Rows[0]["PART_LONG_DESC"].ToString() != string.Empty)
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'PART_LONG_DESC'");
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                if (rw["DEFAULT_VALUE"] == null || rw["DEFAULT_VALUE"].ToString().Length == 0)
                                {
                                    rw["DEFAULT_VALUE"] = oDsDefaultProperties.Tables[0].Rows[0]["PART_LONG_DESC"].ToString();
                                }
                            }
                    }

                    // int.Parse throws on non-numeric text, and the catch then stops the method.
                    // In that case the auto-number, part type, revision and genealogy key steps
                    // below are skipped for this load.
                    if (oDsDefaultProperties.Tables[0].Rows[0]["PART_LENGTH"].ToString() != null && oDsDefaultProperties.Tables[0].Rows[0]["PART_LENGTH"].ToString() != string.Empty)
                    {
                        iPartLength = int.Parse(oDsDefaultProperties.Tables[0].Rows[0]["PART_LENGTH"].ToString());
                    }

                    // Auto-numbering comes from the separately named CONTROLLSETTINGS table rather
                    // than table 0, and only its first row is read.
                    if (oDsDefaultProperties != null && oDsDefaultProperties.Tables.Contains("CONTROLLSETTINGS") && oDsDefaultProperties.Tables["CONTROLLSETTINGS"].Rows.Count > 0)
                    {

                        //Check if part autogen is enabled or not
                        iIsAutoNum = int.Parse(oDsDefaultProperties.Tables["CONTROLLSETTINGS"].Rows[0]["PART_NUM_AUTOGEN"].ToString());

                        // When auto-generation is off (0), CAN_CHANGE_NUM_LOGIC decides instead.
                        // For example, autogen 0 with can-change 0 gives iIsAutoNum = 1, autogen 0
                        // with can-change 2 gives 0, and autogen 1 stays 1 because this block is
                        // skipped. An empty can-change value leaves iIsAutoNum at 0.
                        if (iIsAutoNum == 0)
                        {
                            //If Not check whether part no. change is re required or not
                            if (oDsDefaultProperties.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString() != null && oDsDefaultProperties.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString() != string.Empty)
                            {
                                if (int.Parse(oDsDefaultProperties.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString()) == 0)
                                    iIsAutoNum = 1;
                                else
                                    iIsAutoNum = 0;
                            }
                        }
                    }

                    // When the defaults name a part type, the code and id are filled into empty
                    // PART_TYPE_CODE rows. Then the type's own assembly flag is looked up so it
                    // can override the IS_ASSEMBLY default set earlier.
                    if (oDsDefaultProperties.Tables[0].Rows[0]["PART_TYPE_ID"].ToString() != null && oDsDefaultProperties.Tables[0].Rows[0]["PART_TYPE_ID"].ToString() != string.Empty)
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'PART_TYPE_CODE'");
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                if (rw["DEFAULT_VALUE"] == null || rw["DEFAULT_VALUE"].ToString().Length == 0)
                                {
                                    rw["DEFAULT_VALUE"] = oDsDefaultProperties.Tables[0].Rows[0]["PART_TYPE_CODE"].ToString();
                                    rw["DEFAULT_VALUE_INTERNAL"] = oDsDefaultProperties.Tables[0].Rows[0]["PART_TYPE_ID"].ToString();
                                }
                            }
                        // The same id is parsed again as an integer to build the lookup filter.
                        // Non-numeric text throws and ends the method in the catch.
                        iPartTypeId = int.Parse(oDsDefaultProperties.Tables[0].Rows[0]["PART_TYPE_ID"].ToString());

                        // For example, a part type id of 12 gives the filter "PART_TYPE_ID = 12".
                        sWhere = "PART_TYPE_ID = " + iPartTypeId;

						// GetFieldValue returns the IS_ASSEMBLY column of the matching
						// PART_TYPE_MASTER row in Temp, and only a -1 result is treated as an
						// error.
						oRet = oTools.GetFieldValue("IS_ASSEMBLY", "PART_TYPE_MASTER", sWhere, ref Temp, ref sMessage);

                        if ((int)oRet == -1)
                            throw (new Exception(sMessage));

                        // A looked-up value of "1" marks the part as an assembly. Any other text,
                        // including an empty result, sets No/0. Either way this replaces the value
                        // written from the genealogy defaults above.
                        if (Temp.Equals("1"))
                        {
                            //Update default value
                            rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_ASSEMBLY'");
                            if (rws.Length > 0)
                                for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                                {
                                    rw = (DataRow)rws[rwIterator];
                                    rw["DEFAULT_VALUE"] = "Yes";
                                    rw["DEFAULT_VALUE_INTERNAL"] = 1;
                                }
                        }
                        else
                        {
                            //Update default value
                            rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'IS_ASSEMBLY'");
                            if (rws.Length > 0)
                                for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                                {
                                    rw = (DataRow)rws[rwIterator];
                                    rw["DEFAULT_VALUE"] = "No";
                                    rw["DEFAULT_VALUE_INTERNAL"] = 0;
                                }
                        }
                    }

                    // The external revision number overwrites existing values rather than filling
                    // only empty ones, and the same text goes into both the display and internal
                    // columns.
                    if (oDsDefaultProperties.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString() != null && oDsDefaultProperties.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString() != string.Empty)
                    {
                        //Update default value
                        rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'EXTERNAL_REV_NO'");
                        if (rws.Length > 0)
                            for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                            {
                                rw = (DataRow)rws[rwIterator];
                                rw["DEFAULT_VALUE"] = oDsDefaultProperties.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                                rw["DEFAULT_VALUE_INTERNAL"] = oDsDefaultProperties.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                            }
                    }

                    //Update GENOLogy Key
                    rws = oDsPartpropCommon.Tables[0].DefaultView.Table.Select("FIELD_NAME = 'GENO_KEY'");
                    // The genealogy key rows are updated on every successful load with data, with
                    // no condition: sGenoString is shown and iPartGenKey is stored as the internal
                    // value.
                    if (rws.Length > 0)
                        for (int rwIterator = 0; rwIterator < rws.Length; rwIterator++)
                        {
                            rw = (DataRow)rws[rwIterator];
                            rw["DEFAULT_VALUE"] = sGenoString;
                            rw["DEFAULT_VALUE_INTERNAL"] = iPartGenKey;
                        }
                }
            }
            catch (Exception errException)
            {
                // Any exception in the steps above ends up here. The user sees the message, and
                // the grid keeps whatever defaults were written before the failing step.
                System.Windows.Forms.MessageBox.Show(errException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // Logging has its own try with an empty catch, so a logging failure cannot raise a
                // second exception out of the handler.
                try
                {
                    oTools.ErrorLog(errException.ToString(), errException.Message, "DefaultPropAndSettings.", this.Name, "partmaster");
                }
                catch
                {
                }
            }
            finally
            {
                // Only local references are dropped. oDsDefaultProperties is a form field and
                // stays loaded for FillPartType.
                objPartMaster = null;
                actualFilters = null;
            }
        }

        /// <summary>
        /// This procedure Genertaes the Part Number
        /// </summary>
        private void GeneratePartNumber()
        {
            ////Code to generate part number

            string sPartNum = string.Empty;
            // oData becomes the FIELD_NAME to VALUE table handed to the number generator, with one
            // row per genealogy level that has a code.
            System.Data.DataSet oData = new System.Data.DataSet();
            System.Data.DataSet oPNSettings = new System.Data.DataSet();

            WBizLogics.CEnum.ReturnCodes oRet = WBizLogics.CEnum.ReturnCodes.UnknownError;

            WBizLogics.CPartMaster objPartMaster = new WBizLogics.CPartMaster();
            // A value of -1 marks a setting that was not found. A template id that is not positive
            // selects module-based generation, and an editability value of -1 is treated like
            // "editable" when a template exists.
            int iPartNoTmpl = -1;
            int iIsPNNoEditable = -1;


            System.Data.DataSet oTempData = new System.Data.DataSet();
            string[] sFilter = new string[1];
            System.Data.DataSet oGenoData = new System.Data.DataSet();
            // The generator is given the form's tools object by ref and reports results through
            // ref parameters on Generate.
            NumberGenerator.NumberGen objNumberGen = new NumberGenerator.NumberGen(ref oTools);
            // The selected template id is reset before each generation, and Generate writes back
            // the template it used.
            iSelectedTempl_id = 0;

            try
            {
                // A fresh update-flag dataset is created on every call, and the generator fills it
                // by ref.
                oDsUpdateFlag = new System.Data.DataSet();
                // The settings are fetched again into a local dataset. Only its contents steer
                // what follows, and an empty result leaves both sentinels at -1.
                oRet = objPartMaster.GetDefaultPropAndSettings(iPartID, iPartGenKey, 
                    ref oPNSettings, ref sErr);
                if (oPNSettings != null && oPNSettings.Tables.Count > 0 && oPNSettings.Tables[0].Rows.Count > 0)
                {
                    // Convert.ToInt32 throws on non-numeric text, which is reported by the catch
                    // below, and no number is generated in that case.
                    if (oPNSettings.Tables[0].Rows[0]["PART_NUM_TMPL_ID"].ToString() != string.Empty)
                    {
                        iPartNoTmpl = Convert.ToInt32(oPNSettings.Tables[0].Rows[0]["PART_NUM_TMPL_ID"].ToString());
                    }
                    if (oPNSettings.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString() != string.Empty)
                    {
                        iIsPNNoEditable = Convert.ToInt32(
                            oPNSettings.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"].ToString());
                    }

                }
                // oData was created just above with no tables, so this block runs on every call
                // and builds its single two-column table.
                if (oData == null || oData.Tables.Count == 0)
                {
                    oData.Tables.Add();
                    oData.Tables[0].Columns.Add("FIELD_NAME", 
                        System.Type.GetType("System.String"));
                    oData.Tables[0].Columns.Add("VALUE",
                        System.Type.GetType("System.String"));
                    oData.AcceptChanges();

                    // FIELD_NAME is the primary key, so adding a second value for the same level
                    // field name would throw a ConstraintException. That exception is caught below
                    // and no number is generated.
                    oData.Tables[0].PrimaryKey = new DataColumn[] { oData.Tables[0].Columns["FIELD_NAME"] };
                    oData.AcceptChanges();


                }

                DataRow oNewRow = null;
                DataRow oNew = null;
                DataRow[] oDataRows = null;


                // Level values are collected only when the genealogy tree's Tag holds a selected
                // key. Without one, oData stays empty and the generator receives no level codes.
                if (xtlGenealogy.Tag != null)
                {
                    // The first query lists the part-category levels numbered 0 or higher, with
                    // the field name each level feeds into, ordered by level.
                    sFilter[0] = "*,SELECT LEVEL_NUMBER,LEVEL_FIELD_NAME FROM LEVEL_MASTER  WHERE LEVEL_NUMBER>=0 AND OBJECT=" 
						+ (int)Shared.NucleusEnumerators.Nucleus_Objects.PartsCategory 
						+ " ORDER BY LEVEL_NUMBER ";
					// GetData reports success with 1. Any other result skips collecting level
					// codes without raising an error.
					if ((int)oTools.GetData(oTools.Native, sFilter, ref oGenoData, ref sErr) == 1)
                    {
                        if (oGenoData != null && oGenoData.Tables.Count > 0
                            && oGenoData.Tables[0].Rows.Count > 0)
                        {
                            // The recursive query starts at the genealogy key in the tree's Tag
                            // and walks up through PARENT_GENO_KEY to each ancestor at level 0 or
                            // above, giving one row per level of the selected node's path.
                            // Convert.ToInt32 throws if the Tag is not numeric.
                            sFilter[0] = "*,WITH GENOLEVEL ( GENO_KEY, PARENT_GENO_KEY, LEVEL_CODE,LEVEL_NUMBER) AS (SELECT ROOT.GENO_KEY, ROOT.PARENT_GENO_KEY, ROOT.LEVEL_CODE,LEVEL_NUMBER FROM GENEALOGY ROOT  WHERE ROOT.GENO_KEY = "
                                + Convert.ToInt32(xtlGenealogy.Tag.ToString()) + " UNION ALL  SELECT CHILD.GENO_KEY, CHILD.PARENT_GENO_KEY, CHILD.LEVEL_CODE,CHILD.LEVEL_NUMBER FROM GENOLEVEL PARENT, GENEALOGY CHILD WHERE PARENT.PARENT_GENO_KEY = CHILD.GENO_KEY AND CHILD.LEVEL_NUMBER>=0) SELECT GENO_KEY,  PARENT_GENO_KEY,LEVEL_CODE,LEVEL_NUMBER FROM GENOLEVEL ORDER BY LEVEL_NUMBER";
                            if ((int)oTools.GetData(oTools.Native, sFilter, ref oTempData, ref sErr) == 1)
                            {
                                if (oTempData != null && oTempData.Tables.Count > 0 && oTempData.Tables[0].Rows.Count > 0)
                                {
                                    oDataRows = null;
                                    oNew = null;
                                    // For each defined level, the ancestor with the same level
                                    // number is looked up, and its LEVEL_CODE is stored under that
                                    // level's field name. For example, level 1 with field name F1
                                    // and an ancestor at level 1 with code C1 adds the row (F1,
                                    // C1).
                                    for (int iRowNum = 0; iRowNum < oGenoData.Tables[0].Rows.Count; iRowNum++)
                                    {
                                        oNew = oGenoData.Tables[0].Rows[iRowNum];

                                        oNewRow = null;

                                        oDataRows = oTempData.Tables[0].Select(
                                            "LEVEL_NUMBER =" + Convert.ToInt32(oNew["LEVEL_NUMBER"].ToString()));
                                        // Levels that have no ancestor on the selected path are
                                        // left out rather than added with an empty value.
                                        if (oDataRows.Length > 0)
                                        {
                                            oNewRow = oData.Tables[0].NewRow();
                                            oNewRow["FIELD_NAME"] = oNew["LEVEL_FIELD_NAME"].ToString();
                                            oNewRow["VALUE"] = oDataRows[0]["LEVEL_CODE"].ToString();
                                            oData.Tables[0].Rows.Add(oNewRow);
                                            oData.AcceptChanges();
                                        }

                                    }

                                }
                            }
                        }
                    }

                }
                // The generation mode is chosen here. A template with CAN_CHANGE_NUM_LOGIC equal
                // to 0 uses "TEMPLATE". A template with any other value, including the -1
                // sentinel, uses "CAN_CHANGE_TEMPLATE". No positive template id falls back to
                // "MODULE", keyed by the parts category object id.
                if (iPartNoTmpl > 0)
                {
                    if (iIsPNNoEditable == 0)
                    {

                        // Generate returns its status in the form field iRet and passes back the
                        // number, error text, update flags and selected template through its ref
                        // parameters.
                        iRet = objNumberGen.Generate(iPartNoTmpl, "TEMPLATE", System.Type.Missing, ref sPartNum,
                            ref sErr, oData, ref oDsUpdateFlag, ref iSelectedTempl_id);

                    }
                    else
                    {
                        iRet = objNumberGen.Generate(iPartNoTmpl, "CAN_CHANGE_TEMPLATE", System.Type.Missing, ref sPartNum,
                           ref sErr, oData, ref oDsUpdateFlag, ref iSelectedTempl_id);
                    }
                }
                else
                {
                    iRet = objNumberGen.Generate((int)Shared.NucleusEnumerators.Nucleus_Objects.PartsCategory, "MODULE", 
                        System.Type.Missing, ref sPartNum, ref sErr, oData, ref oDsUpdateFlag,
                        ref iSelectedTempl_id);
                }
                // A status below 1 is a failure. The generator's error text is shown, no exception
                // is raised, and the grid is left unchanged.
                if (iRet < 1)
                {
                    System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
                if (iRet >= 1)
                {
                    // An empty number is ignored even when the status reports success.
                    if (sPartNum != "")
                    {
                        if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0 &&
                            oDsPartpropCommon.Tables[0].Rows.Count > 0)
                        {


                            // Unlike the default loading, this filter is restricted to the current
                            // view id and view type, and only the first matching row gets the
                            // number.
                            oDataRows = oDsPartpropCommon.Tables[0].Select("FIELD_NAME='PART_NO'AND VIEW_ID= " + iCurrentViewID + " AND VIEW_TYPE= " + iViewType);
                            if (oDataRows != null && oDataRows.Length > 0)
                            {
                                oDataRows[0]["DEFAULT_VALUE"] = sPartNum;
                                // The number is also pushed into the active grid editor so the
                                // cell being edited shows it straight away.
                                gvPartproperties.ActiveEditor.Text = sPartNum;

                            }
                            // AcceptChanges commits the edit so the row is not left marked as
                            // modified.
                            oDsPartpropCommon.AcceptChanges();

                        }
                    }
                }

            }
            catch (Exception errException)
            {
                // Exceptions from settings parsing, the queries or the generator end up here. They
                // are shown and logged, and the grid is not updated.
                System.Windows.Forms.MessageBox.Show(errException.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(errException.ToString(), errException.Message, "", this.Name,
                        "PartMaster");
                }
                catch
                {
                }
            }
            finally
            {
                // Only local datasets and helpers are released. oDsUpdateFlag and
                // iSelectedTempl_id stay on the form with the generator's results.
                oData = null;
                oPNSettings = null;
                objPartMaster = null;
                oTempData = null;
                sFilter = null;
                oGenoData = null;
                objNumberGen = null;
            }
        }

       
        /// <summary>
        /// Shows the part type search modally, filtered by the genealogy's configurable flag. It
        /// then writes the chosen type's code and id into the current view's PART_TYPE_CODE row and
        /// sets the IS_ASSEMBLY row from the chosen type.
        /// </summary>
        private void FillPartType()
        {
            // The dialog is constructed before the try block, so an exception from its constructor
            // reaches the caller instead of the message box below.
            Search.frmSearchPartType objSearch = new Search.frmSearchPartType(ref oTools,
                      Shared.Enumerators.SearchIds.Part_Type,
                      Shared.Enumerators.SearchSelection.SingleType, "");

            try
            {
                // The configurable filter stays 0 when no defaults are loaded or the value is not
                // an integer.
                int iIsConfigurable = 0;
                if (oDsDefaultProperties != null && oDsDefaultProperties.Tables.Count > 0 && oDsDefaultProperties.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDsDefaultProperties.Tables[0].Rows[0]["IS_CONFIGURABLE"].ToString(), out iIsConfigurable);
                }

                // The wait cursor is set before the modal dialog opens.
                Cursor.Current = Cursors.WaitCursor;
                objSearch.IsConfigurable = iIsConfigurable;
                objSearch.Text = "Search Part Type";
                objSearch.BringToFront();
                // ShowDialog blocks until the search closes. Its results are then read from coDs
                // whatever button closed it, and an empty or null result changes nothing.
                objSearch.ShowDialog();
                oDsSearchResults = new DataSet();
                oDsSearchResults = objSearch.coDs;

                // Only the first result row is used, even if the search returned several.
                if (oDsSearchResults != null && oDsSearchResults.Tables.Count > 0 && oDsSearchResults.Tables[0].Rows.Count > 0)
                {
                    DataRow[] rws; string sTemp;
                    
                    if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0 && oDsPartpropCommon.Tables[0].Rows.Count > 0)
                    {
                        // The update is limited to the row of the current view id and view type,
                        // and only the first match is changed.
                        rws = oDsPartpropCommon.Tables[0].Select("FIELD_NAME='PART_TYPE_CODE'AND VIEW_ID= " + iCurrentViewID + " AND VIEW_TYPE= " + iViewType);
                        if (rws.Length > 0)
                        {
                              
                            // The active editor gets the code text, and the row gets both the code
                            // for display and the id as the internal value.
                            gvPartproperties.ActiveEditor.Text = oDsSearchResults.Tables[0].Rows[0]["PART_TYPE_CODE"].ToString();
                            rws[0]["DEFAULT_VALUE"] = oDsSearchResults.Tables[0].Rows[0]["PART_TYPE_CODE"].ToString();
                            rws[0]["DEFAULT_VALUE_INTERNAL"] = oDsSearchResults.Tables[0].Rows[0]["PART_TYPE_ID"].ToString();

                        }
                        // The change is committed so the row is not left marked as modified.
                        oDsPartpropCommon.AcceptChanges();
                   
                    
                    }
                  
                    if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0 && oDsPartpropCommon.Tables[0].Rows.Count > 0)
                    {
                        // The assembly flag of the chosen type is written to the current view's
                        // IS_ASSEMBLY row.
                        rws = oDsPartpropCommon.Tables[0].Select("FIELD_NAME='IS_ASSEMBLY'AND VIEW_ID= " + iCurrentViewID + " AND VIEW_TYPE= " + iViewType);
                        if (rws.Length > 0)
                        {
                            sTemp = oDsSearchResults.Tables[0].Rows[0]["IS_ASSEMBLY"].ToString();
                            // The search result is compared with the exact upper-case text "YES".
                            // Any other text, such as "Yes" or "1", sets No/0, unlike the default
                            // loading, which compares against "1".
                            if (sTemp.Equals("YES"))
                            {
                                rws[0]["DEFAULT_VALUE"] = "Yes";

                                rws[0]["DEFAULT_VALUE_INTERNAL"] = 1;

                            }
                            else
                            {
                                rws[0]["DEFAULT_VALUE"] = "No";
                                rws[0]["DEFAULT_VALUE_INTERNAL"] = 0;


                            }

                        }
                        // The assembly update is committed the same way as the part type update.
                        oDsPartpropCommon.AcceptChanges();
                    }
                }
            }
            catch (Exception errException)
            {
                System.Windows.Forms.MessageBox.Show(errException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    // The logged method name here differs from the method's own name.
                    oTools.ErrorLog(errException.ToString(), errException.Message, "SelectPartType", this.Name, "partmaster");
                }
                catch
                {
                }
            }
            finally
            {
                objSearch = null;
            }
        }

  
      
       
        /// <summary>
        /// Shows the unit of measure search modally and writes the first selected unit into the
        /// current view's UOM row and the active editor.
        /// </summary>
        private void FillUOM()
        {
            DataRow[] rws;

            // As with the part type search, the dialog is created outside the try block, so an
            // exception from its constructor is not reported by this method's handler.
            Search.frmSerach objSearch = new Search.frmSerach(ref oTools, Shared.Enumerators.SearchIds.UOM, Shared.Enumerators.SearchSelection.SingleType, "");
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                objSearch.Text = "Search Unit of Measurement";
                // ShowDialog blocks until the user closes the search. Its results are read from
                // PropDsSearchResult whatever button closed it.
                objSearch.ShowDialog();
                oDsSearchResults = new DataSet();
                oDsSearchResults = objSearch.PropDsSearchResult;
                // If the search returns nothing, the UOM row is left as it was.
                if (oDsSearchResults != null && oDsSearchResults.Tables.Count > 0 && oDsSearchResults.Tables[0].Rows.Count > 0)
                {

                    if (oDsPartpropCommon != null && oDsPartpropCommon.Tables.Count > 0 && oDsPartpropCommon.Tables[0].Rows.Count > 0)
                    {
                        // Only the UOM row for the current view id and view type is changed, and
                        // only the first match.
                        rws = oDsPartpropCommon.Tables[0].Select("FIELD_NAME='UOM'AND VIEW_ID= " + iCurrentViewID + " AND VIEW_TYPE= " + iViewType);
                        if (rws.Length > 0)
                        {

                            // The unit text is shown in the editor and stored as the display
                            // value, and UOM_CODE is stored as the internal value, matching the
                            // pair written by DefaultPropAndSettings.
                            gvPartproperties.ActiveEditor.Text = oDsSearchResults.Tables[0].Rows[0]["UOM"].ToString();
                            rws[0]["DEFAULT_VALUE"] = oDsSearchResults.Tables[0].Rows[0]["UOM"].ToString();
                            rws[0]["DEFAULT_VALUE_INTERNAL"] = oDsSearchResults.Tables[0].Rows[0]["UOM_CODE"].ToString();
                        }
                        // The change is committed so the grid row is not left marked as modified.
                        oDsPartpropCommon.AcceptChanges();
                    }


                }
            }
            catch (Exception errException)
            {
                System.Windows.Forms.MessageBox.Show(errException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    // Logging failures are ignored so they cannot raise from the handler.
                    oTools.ErrorLog(errException.ToString(), errException.Message, "FillUOM", this.Name, "partmaster");
                }
                catch
                {
                }
            }
            finally
            {
                // Only the dialog reference is dropped. The search results remain in the form
                // field oDsSearchResults.
                objSearch = null;
            }


        }

		#endregion
    }
}
