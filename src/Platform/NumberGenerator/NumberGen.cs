/*
 * Builds object numbers from stored templates and keeps a registry of every number handed out,
 * with each number's status and owning object. Generate chooses a template by template id or by
 * module, fills its <name> placeholders from the level values passed in, and takes the next serial
 * from a shared database counter until it finds a number not yet taken. It then records the number
 * as generated and returns a flag row for it. Update_Status, Update_ObjectInfo and
 * UpdateDeletedStatusOfGeneratedNumber later move registry rows between the generated, used and
 * deleted states. The template dialog is modal WinForms, so Generate must run where a window can
 * be shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Shared;
using Utilities;

namespace NumberGenerator
{
    /// <summary>Generates object numbers from templates (NUMBER_TEMPLATE) and keeps the registry of generated numbers (GENERATED_NUMBERS).</summary>
    public class NumberGen
    {
        /// <summary>The object a number belongs to; the value is its NucleusEnumerators.Nucleus_Objects number.</summary>
        public enum ObjectType { Part = 2, PartMaster = 2 }

        /// <summary>
        /// Values stored in generated_numbers.status. A number starts as generated, becomes used
        /// once an object carries it, and becomes deleted when it is given up.
        /// </summary>
        private const int STATUS_GENERATED = 0, STATUS_USED = 1, STATUS_DELETED = 2;
        /// <summary>
        /// Matches one placeholder such as &lt;LINE&gt;. The name cannot itself contain angle
        /// brackets, so "&lt;&lt;A&gt;&gt;" matches only "&lt;A&gt;".
        /// </summary>
        private static readonly Regex oPlaceholder = new Regex("<([^<>]+)>");
        /// <summary>
        /// Matches a run of '#' characters. The run's length is the zero-padded width of the
        /// serial.
        /// </summary>
        private static readonly Regex oSerial = new Regex("#+");
        private Tools oTools;

        public NumberGen(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// Generates the next number. rsMode "TEMPLATE": template riId; "CAN_CHANGE_TEMPLATE": template riId, the user
        /// may pick another template of its module; "MODULE": the first active template of module riId whose level
        /// placeholders roLevels (FIELD_NAME, VALUE) can fill. The number is registered as generated; roDsFlags gets its
        /// registry row for Update_Status and riTemplateId the template used. Returns 1, or -1 with the reason in rsErr.
        /// </summary>
        public int Generate(int riId, string rsMode, object roUnused, ref string rsNumber, ref string rsErr, DataSet roLevels, ref DataSet roDsFlags, ref int riTemplateId)
        {
            try
            {
                Dictionary<string, string> oLevels = ReadLevels(roLevels);
                DataTable oTemplates;
                DataRow oTemplate = null;
                // The mode is compared case-insensitively and without surrounding spaces, so "
                // module " behaves as MODULE. A null mode falls through to the unknown-mode error.
                string sMode = (rsMode ?? string.Empty).Trim().ToUpperInvariant();
                if (sMode == "MODULE")
                {
                    // Templates come by priority, then by id. The first one whose placeholders can
                    // all be filled from the levels is used, so a lower-priority template serves
                    // only when a better one lacks a level value.
                    oTemplates = DbHelp.Table(oTools, "SELECT * FROM number_template WHERE module_id = $1 AND is_active = 1 ORDER BY priority, template_id", riId);
                    foreach (DataRow oRow in oTemplates.Rows)
                        if (MissingLevel(oRow["TEMPLATE_FORMAT"].ToString(), oLevels) == null)
                        {
                            oTemplate = oRow;
                            break;
                        }
                    if (oTemplate == null)
                    {
                        // When no template fits, the missing level named is the one of the
                        // highest-priority template, even if later templates lack different
                        // levels.
                        rsErr = oTemplates.Rows.Count == 0 ? "No number template is defined for this module."
                            : "The number template needs the value of " + MissingLevel(oTemplates.Rows[0]["TEMPLATE_FORMAT"].ToString(), oLevels) + "; select the genealogy first.";
                        return -1;
                    }
                }
                else if (sMode == "TEMPLATE" || sMode == "CAN_CHANGE_TEMPLATE")
                {
                    oTemplates = DbHelp.Table(oTools, "SELECT * FROM number_template WHERE template_id = $1 AND is_active = 1", riId);
                    if (oTemplates.Rows.Count == 0)
                    {
                        rsErr = "The number template " + riId + " does not exist or is not active.";
                        return -1;
                    }
                    oTemplate = oTemplates.Rows[0];
                    if (sMode == "CAN_CHANGE_TEMPLATE")
                    {
                        // The choice is offered among the active templates of the given template's
                        // module. The dialog opens only when there is more than one; with a single
                        // template the given one is used silently.
                        DataTable oChoices = DbHelp.Table(oTools, "SELECT template_id, template_name, template_format FROM number_template WHERE module_id = $1 AND is_active = 1 ORDER BY priority, template_id", oTemplate["MODULE_ID"]);
                        if (oChoices.Rows.Count > 1)
                        {
                            int iChosen = ChooseTemplate(oChoices, Convert.ToInt32(oTemplate["TEMPLATE_ID"]));
                            if (iChosen < 0)
                            {
                                rsErr = "No number was generated.";
                                return -1;
                            }
                            oTemplate = DbHelp.Table(oTools, "SELECT * FROM number_template WHERE template_id = $1", iChosen).Rows[0];
                        }
                    }
                    // The level check runs after any choice by the user, so a template picked in
                    // the dialog must also be fillable.
                    string sMissing = MissingLevel(oTemplate["TEMPLATE_FORMAT"].ToString(), oLevels);
                    if (sMissing != null)
                    {
                        rsErr = "The number template needs the value of " + sMissing + "; select the genealogy first.";
                        return -1;
                    }
                }
                else
                {
                    rsErr = "Unknown numbering mode '" + rsMode + "'.";
                    return -1;
                }

                int iTemplateId = Convert.ToInt32(oTemplate["TEMPLATE_ID"]);
                string sObjectType = oTemplate["OBJECT_TYPE"].ToString();
                // Each placeholder is replaced by its level value, looked up by trimmed name
                // without regard to case. For example, "PRT-<LINE>-####" with LINE=AB gives
                // "PRT-AB-####". MissingLevel has already confirmed that every name is present.
                string sFormat = oPlaceholder.Replace(oTemplate["TEMPLATE_FORMAT"].ToString(), m => oLevels[m.Groups[1].Value.Trim()]);
                Match oRun = oSerial.Match(sFormat);
                string sNumber = null;
                int iStart = Convert.ToInt32(oTemplate["SEQ_START"]);
                // Each attempt draws a fresh serial from the counter, so serials belonging to
                // taken numbers are used up and skipped. After 10000 attempts the method gives up.
                for (int iTry = 0; iTry < 10000 && sNumber == null; iTry++)
                {
                    // The counter key is the filled format with its first '#' run reduced to one
                    // '#' ("PRT-AB-#"), so formats that differ only in serial width share a
                    // counter. On first use the row is created with SEQ_START; each later call
                    // adds 1 and returns the new value.
                    int iSerial = DbHelp.ScalarInt(oTools, -1,
                        "INSERT INTO number_template_counter (counter_key, last_value) VALUES ($1, $2) ON CONFLICT (counter_key) DO UPDATE SET last_value = number_template_counter.last_value + 1 RETURNING last_value",
                        oRun.Success ? oSerial.Replace(sFormat, "#", 1) : sFormat, iStart);
                    // With a '#' run, the serial is left-padded to the run's length: serial 7 in
                    // "PRT-AB-####" gives "PRT-AB-0007". A longer serial such as 12345 is not cut
                    // and gives "PRT-AB-12345". Without a run, the first number is the format
                    // itself and later ones get "-serial" appended, e.g. "AB-5".
                    string sCandidate = oRun.Success
                        ? sFormat.Substring(0, oRun.Index) + iSerial.ToString().PadLeft(oRun.Length, '0') + sFormat.Substring(oRun.Index + oRun.Length)
                        : (iSerial == iStart ? sFormat : sFormat + "-" + iSerial);
                    // A candidate is free only if neither the registry nor, for parts, PART_MASTER
                    // already holds it.
                    if (!NumberTaken(sCandidate, sObjectType)) sNumber = sCandidate;
                }
                if (sNumber == null)
                {
                    rsErr = "No free number is left for the template " + oTemplate["TEMPLATE_NAME"] + ".";
                    return -1;
                }

                // The new registry row has no object yet and the status generated.
                // Update_ObjectInfo or Update_Status later marks it used.
                int iGenId = DbHelp.ScalarInt(oTools, -1,
                    "INSERT INTO generated_numbers (number_value, template_id, object_type, object_id, status, created_by, created_on) VALUES ($1, $2, $3, NULL, $4, $5, LOCALTIMESTAMP) RETURNING gen_id",
                    sNumber, iTemplateId, sObjectType, STATUS_GENERATED, oTools.LoginName ?? string.Empty);

                // Rows are appended to any NUMBER_FLAGS table already present, so one flag set can
                // collect several numbers and be passed to Update_Status in a single call.
                if (roDsFlags == null) roDsFlags = new DataSet();
                if (!roDsFlags.Tables.Contains("NUMBER_FLAGS"))
                {
                    DataTable oFlags = roDsFlags.Tables.Add("NUMBER_FLAGS");
                    oFlags.Columns.Add("GEN_ID", typeof(int));
                    oFlags.Columns.Add("NUMBER_VALUE", typeof(string));
                    oFlags.Columns.Add("TEMPLATE_ID", typeof(int));
                    oFlags.Columns.Add("OBJECT_TYPE", typeof(string));
                }
                roDsFlags.Tables["NUMBER_FLAGS"].Rows.Add(iGenId, sNumber, iTemplateId, sObjectType);
                // AcceptChanges leaves the flag rows unchanged, so the set carries no pending
                // edits.
                roDsFlags.AcceptChanges();
                rsNumber = sNumber;
                riTemplateId = iTemplateId;
                return 1;
            }
            catch (Exception ex)
            {
                // Any exception, including one from the dialog or a missing column, is turned into
                // -1 with its message and is logged.
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Generate", "NumberGen", "NumberGenerator");
                return -1;
            }
        }

        /// <summary>Marks the numbers of a Generate flag set as used when an object now carries them (parts: PART_MASTER.PART_NO). Returns 1 or -1.</summary>
        public int Update_Status(DataSet roDsFlags)
        {
            try
            {
                // A flag set without NUMBER_FLAGS counts as nothing to do and succeeds.
                if (roDsFlags == null || !roDsFlags.Tables.Contains("NUMBER_FLAGS")) return 1;
                foreach (DataRow oRow in roDsFlags.Tables["NUMBER_FLAGS"].Rows)
                {
                    // Only rows still in the generated state change. A part number becomes used
                    // only once PART_MASTER has that exact PART_NO. Numbers of other object types
                    // become used unconditionally. Rows that do not qualify are left as they are,
                    // without error.
                    DbHelp.Exec(oTools,
                        "UPDATE generated_numbers g SET status = $2 WHERE g.gen_id = $1 AND g.status = $3"
                        + " AND (g.object_type <> $4 OR EXISTS (SELECT 1 FROM part_master pm WHERE pm.part_no = g.number_value))",
                        Convert.ToInt32(oRow["GEN_ID"]), STATUS_USED, STATUS_GENERATED, ((int)ObjectType.Part).ToString());
                }
                return 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "Update_Status", "NumberGen", "NumberGenerator");
                return -1;
            }
        }

        /// <summary>Records the object that uses a number generated from a template (used); a number not in the registry is added as used. Returns 1 or -1.</summary>
        public int Update_ObjectInfo(int riTemplateId, string rsNumber, int riObjectId, NucleusEnumerators.Nucleus_Objects reObject)
        {
            try
            {
                // The stored number and the object type are compared as text; the type is its enum
                // number, e.g. "2".
                string sNumber = DbHelp.Unescape(rsNumber);
                string sType = ((int)reObject).ToString();
                // Any non-deleted registry row of this template and number takes the object, its
                // type and the used state.
                int iRows = DbHelp.Exec(oTools,
                    "UPDATE generated_numbers SET object_id = $3, object_type = $4, status = $5 WHERE template_id = $1 AND number_value = $2 AND status <> $6",
                    riTemplateId, sNumber, riObjectId, sType, STATUS_USED, STATUS_DELETED);
                // When no row matched, which includes a number that exists only as deleted, a
                // fresh used row is inserted, so every number reaching here ends up registered.
                if (iRows == 0)
                    DbHelp.Exec(oTools,
                        "INSERT INTO generated_numbers (number_value, template_id, object_type, object_id, status, created_by, created_on) VALUES ($1, $2, $3, $4, $5, $6, LOCALTIMESTAMP)",
                        sNumber, riTemplateId, sType, riObjectId, STATUS_USED, oTools.LoginName ?? string.Empty);
                return 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "Update_ObjectInfo", "NumberGen", "NumberGenerator");
                return -1;
            }
        }

        /// <summary>
        /// A number typed by hand that the registry holds as generated or deleted: riDeleted 0 marks it used by
        /// riObjectId, 1 marks it deleted. Nothing to do when the registry does not hold it. Returns 1, or -1 with rsErr.
        /// </summary>
        public int UpdateDeletedStatusOfGeneratedNumber(ObjectType reObject, string rsNumber, int riDeleted, int riObjectId, ref string rsErr)
        {
            try
            {
                // Only rows in the generated or deleted state change; a number already used stays
                // with its object. Any riDeleted other than 1 marks the number used.
                DbHelp.Exec(oTools,
                    "UPDATE generated_numbers SET status = $3, object_id = $4 WHERE number_value = $1 AND object_type = $2 AND status IN ($5, $6)",
                    DbHelp.Unescape(rsNumber), ((int)reObject).ToString(), riDeleted == 1 ? STATUS_DELETED : STATUS_USED, riObjectId, STATUS_GENERATED, STATUS_DELETED);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "UpdateDeletedStatusOfGeneratedNumber", "NumberGen", "NumberGenerator");
                return -1;
            }
        }

        private static Dictionary<string, string> ReadLevels(DataSet roLevels)
        {
            // Level names match without regard to case, in line with the placeholder lookup.
            var oLevels = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Only the first table is read, and only when it has FIELD_NAME. Otherwise no levels
            // are known, and any template with a placeholder is reported as missing one.
            if (roLevels == null || roLevels.Tables.Count == 0 || !roLevels.Tables[0].Columns.Contains("FIELD_NAME")) return oLevels;
            foreach (DataRow oRow in roLevels.Tables[0].Rows)
            {
                string sValue = DbHelp.Text(oRow["VALUE"]);
                // Blank values are skipped, so a level that was sent empty counts as missing. For
                // a repeated FIELD_NAME, the last non-blank value wins.
                if (sValue.Length > 0) oLevels[DbHelp.Text(oRow["FIELD_NAME"])] = sValue;
            }
            return oLevels;
        }

        /// <summary>The first placeholder of the format that the level values cannot fill, or null.</summary>
        private static string MissingLevel(string rsFormat, Dictionary<string, string> roLevels)
        {
            foreach (Match oMatch in oPlaceholder.Matches(rsFormat))
                if (!roLevels.ContainsKey(oMatch.Groups[1].Value.Trim())) return oMatch.Groups[1].Value.Trim();
            return null;
        }

        private bool NumberTaken(string rsNumber, string rsObjectType)
        {
            // Any registry row of the same object type blocks the number, whether it is generated,
            // used or deleted.
            if (DbHelp.Scalar(oTools, "SELECT 1 FROM generated_numbers WHERE number_value = $1 AND object_type = $2 LIMIT 1", rsNumber, rsObjectType) != null) return true;
            // For parts, PART_MASTER is also checked, ignoring case.
            return rsObjectType == ((int)ObjectType.Part).ToString()
                && DbHelp.Scalar(oTools, "SELECT 1 FROM part_master WHERE upper(part_no) = upper($1) LIMIT 1", rsNumber) != null;
        }

        /// <summary>Lets the user pick a template of the module; returns its id, or -1 when cancelled.</summary>
        private static int ChooseTemplate(DataTable roTemplates, int riDefault)
        {
            using (var oForm = new Form { Text = "Select Number Template", Width = 460, Height = 300, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var oList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
                foreach (DataRow oRow in roTemplates.Rows)
                {
                    // Each item carries the template id as Key and "name   (format)" as Value.
                    // DisplayMember shows the Value, and the Key is returned on OK.
                    int iIndex = oList.Items.Add(new KeyValuePair<int, string>(Convert.ToInt32(oRow["TEMPLATE_ID"]), oRow["TEMPLATE_NAME"] + "   (" + oRow["TEMPLATE_FORMAT"] + ")"));
                    // The default template starts selected, so pressing Enter at once keeps it.
                    if (Convert.ToInt32(oRow["TEMPLATE_ID"]) == riDefault) oList.SelectedIndex = iIndex;
                }
                oList.DisplayMember = "Value";
                var oButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                var oCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var oOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
                // With right-to-left flow, Cancel is added first and sits rightmost, with OK to
                // its left.
                oButtons.Controls.AddRange(new Control[] { oCancel, oOk });
                oForm.Controls.Add(oList);
                oForm.Controls.Add(oButtons);
                oForm.AcceptButton = oOk;
                oForm.CancelButton = oCancel;
                // A double-click on an item accepts like OK; a double-click with nothing selected
                // does nothing.
                oList.DoubleClick += (s, e) => { if (oList.SelectedItem != null) oForm.DialogResult = DialogResult.OK; };
                // Cancel, closing the window, or OK with no item selected all return -1, which
                // Generate reports as no number generated.
                if (oForm.ShowDialog() != DialogResult.OK || oList.SelectedItem == null) return -1;
                return ((KeyValuePair<int, string>)oList.SelectedItem).Key;
            }
        }
    }
}
