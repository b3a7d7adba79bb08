/*
 * Lets the user pick which groups of part data to paste and stores the choice as 0/1 flags in one
 * row of the public oDsPasteOptions. Six group check boxes and a select-all box stay consistent
 * through their handlers. Select-all sets all six while their handlers are detached, and every
 * group handler clears select-all while its handler is detached. Custom properties and genealogy
 * are linked so custom properties cannot stay checked without genealogy. OK fills the flags
 * through CreatePasteOptions and closes only if at least one flag is set; Cancel just closes.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using WSecurity;
using WMsg;

namespace PartMasterUI
{
    public partial class frmPartPasteOptions : Form
    {

        #region "Variable"

        /// <summary>
        /// Kept from the constructor; used only for error logging and as the caption of message
        /// boxes.
        /// </summary>
        Tools oTools;
        /// <summary>
        /// Result for the caller: table 0 has a single row with Int32 columns DOCUMENTS,
        /// CUSTOM_PROPERTIES, BASIC_DETAILS, SHAPE_DETAILS, SOURCE_DETAILS and GENEALOGY, each 1
        /// for include or 0 for skip. It stays empty until OK is pressed.
        /// </summary>
        public DataSet oDsPasteOptions = new DataSet();

        #endregion

        #region "Constructor"
        public frmPartPasteOptions(ref Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        #endregion

        #region "Event"

        private void frmPartPasteOptions_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Checking select-all checks all six group boxes, and unchecking it clears all six.
        /// </summary>
        private void chkSelectAll_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
               
                // Detaches the six group handlers first; otherwise each assignment would run
                // UnCheckChkAll and the genealogy/custom-properties link while the boxes are still
                // being set. The finally block reattaches them even after an exception.
                EnableDisableCheckEvents(false);
                if (chkSelectAll.Checked)
                {
                    chkBasicDetails.Checked = true;
                    chkDoc.Checked = true;
                    chkCustomProperties.Checked = true;
                    chkSourceDetails.Checked = true;
                    chkShapeDetails.Checked = true;
                    chkGenealogy.Checked = true;
                }
                else
                {
                    chkBasicDetails.Checked = false;
                    chkDoc.Checked = false;
                    chkCustomProperties.Checked = false;
                    chkSourceDetails.Checked = false;
                    chkShapeDetails.Checked = false;
                    chkGenealogy.Checked = false;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // A failure while logging is swallowed so the message box below is still
                    // shown.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkSelectAll_CheckStateChanged", "frmPartPasteOptions", "PartMaster");
                }
                catch
                {
                }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                EnableDisableCheckEvents(true);
            }
        }
        /// <summary>
        /// The designer also gives this button DialogResult.Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The dialog stays open with message M_2817 when CreatePasteOptions returns anything but
        /// 1, which covers both "nothing selected" and an exception inside it.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            int retVal = CreatePasteOptions();
            if (retVal == 1)
            {
                Close();
            }
            else
            {
                MessageBox.Show(MsgManager.GetMessage("M_2817"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }


        #endregion
        #region "Methods"

        /// <summary>
        /// Returns 1 when at least one box is checked, otherwise -1, and also -1 after an exception
        /// has been logged and shown. The flags are written to the dataset before the check, so an
        /// all-zero row is left there even when -1 is returned. Example: only Doc and Genealogy
        /// checked gives DOCUMENTS=1, GENEALOGY=1, the other four 0, and a return of 1.
        /// </summary>
        private int CreatePasteOptions()
        {
            try
            {
                int Documents;
                int cusproperties;
                int shapedetails;
                int sourcedetails;
                int basicDetails;
                int genealogy;

                Documents = chkDoc.Checked == true ? 1 : 0;
                cusproperties = chkCustomProperties.Checked == true ? 1 : 0;
                shapedetails = chkShapeDetails.Checked == true ? 1 : 0;
                sourcedetails = chkSourceDetails.Checked == true ? 1 : 0;
                basicDetails = chkBasicDetails.Checked == true ? 1 : 0;
                genealogy = chkGenealogy.Checked == true ? 1 : 0;
                // The table and each column are added only if absent, so calling again on the same
                // form keeps the schema and any columns already there.
                if (oDsPasteOptions.Tables.Count == 0) oDsPasteOptions.Tables.Add();
                if (!oDsPasteOptions.Tables[0].Columns.Contains("DOCUMENTS")) oDsPasteOptions.Tables[0].Columns.Add("DOCUMENTS", Type.GetType("System.Int32"));
                if (!oDsPasteOptions.Tables[0].Columns.Contains("CUSTOM_PROPERTIES")) oDsPasteOptions.Tables[0].Columns.Add("CUSTOM_PROPERTIES", Type.GetType("System.Int32"));
                if (!oDsPasteOptions.Tables[0].Columns.Contains("BASIC_DETAILS")) oDsPasteOptions.Tables[0].Columns.Add("BASIC_DETAILS", Type.GetType("System.Int32"));
                if (!oDsPasteOptions.Tables[0].Columns.Contains("SHAPE_DETAILS")) oDsPasteOptions.Tables[0].Columns.Add("SHAPE_DETAILS", Type.GetType("System.Int32"));
                if (!oDsPasteOptions.Tables[0].Columns.Contains("SOURCE_DETAILS")) oDsPasteOptions.Tables[0].Columns.Add("SOURCE_DETAILS", Type.GetType("System.Int32"));
                if (!oDsPasteOptions.Tables[0].Columns.Contains("GENEALOGY")) oDsPasteOptions.Tables[0].Columns.Add("GENEALOGY", Type.GetType("System.Int32"));
                oDsPasteOptions.AcceptChanges();
                if (oDsPasteOptions != null && oDsPasteOptions.Tables.Count > 0)
                {
                    // The row is added only the first time; later calls overwrite row 0 in place.
                    if (oDsPasteOptions.Tables[0].Rows.Count == 0) oDsPasteOptions.Tables[0].Rows.Add();
                    oDsPasteOptions.Tables[0].Rows[0]["DOCUMENTS"] = Documents;
                    oDsPasteOptions.Tables[0].Rows[0]["CUSTOM_PROPERTIES"] = cusproperties;
                    oDsPasteOptions.Tables[0].Rows[0]["BASIC_DETAILS"] = basicDetails;
                    oDsPasteOptions.Tables[0].Rows[0]["SHAPE_DETAILS"] = shapedetails;
                    oDsPasteOptions.Tables[0].Rows[0]["SOURCE_DETAILS"] = sourcedetails;
                    oDsPasteOptions.Tables[0].Rows[0]["GENEALOGY"] = genealogy;

                }
                // Commits the new values so the row's RowState is Unchanged when the caller reads
                // it.
                oDsPasteOptions.AcceptChanges();
                // Decided from the local flags, not from the table contents.
                if (Documents == 0 && cusproperties == 0 && basicDetails == 0 && shapedetails == 0 && sourcedetails == 0 && genealogy == 0)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CreatePasteOptions", "frmPartPasteOptions", "PartMaster");
                }
                catch
                {
                }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }
        }
        /// <summary>
        /// Checking custom properties also checks genealogy. That assignment fires the genealogy
        /// handler, which does nothing more because genealogy is then checked.
        /// </summary>
        private void chkCustomProperties_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkCustomProperties.Checked)
                {
                    chkGenealogy.Checked = true;
                }
                UnCheckChkAll();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkCustomProperties_CheckStateChanged", "frmPartPasteOptions", "PartMaster");
                }
                catch
                {
                }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// This functionis used to Enable/Disable Event Handlers
        /// </summary>
        /// <param name="bIsEnable"></param>
        private void EnableDisableCheckEvents(bool bIsEnable)
        {
            try
            {
                // Calls must come in detach/attach pairs. Attaching twice in a row would register
                // each handler twice, so it would run twice per change.
                if (!bIsEnable)
                {
                    chkGenealogy.CheckStateChanged -= chkGenealogy_CheckStateChanged;
                    chkBasicDetails.CheckStateChanged -= chkBasicDetails_CheckStateChanged;
                    chkSourceDetails.CheckStateChanged -= chkSourceDetails_CheckStateChanged;
                    chkShapeDetails.CheckStateChanged -= chkShapeDetails_CheckStateChanged;
                    chkCustomProperties.CheckStateChanged -= chkCustomProperties_CheckStateChanged;
                    chkDoc.CheckStateChanged -= chkDoc_CheckStateChanged;
                }
                else
                {
                    chkGenealogy.CheckStateChanged += chkGenealogy_CheckStateChanged;
                    chkBasicDetails.CheckStateChanged += chkBasicDetails_CheckStateChanged;
                    chkSourceDetails.CheckStateChanged += chkSourceDetails_CheckStateChanged;
                    chkShapeDetails.CheckStateChanged += chkShapeDetails_CheckStateChanged;
                    chkCustomProperties.CheckStateChanged += chkCustomProperties_CheckStateChanged;
                    chkDoc.CheckStateChanged += chkDoc_CheckStateChanged;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "EnableDisableCheckEvents", "frmPartPasteOptions", "Partmaster");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// This Function Will be call while user unselect previous Checked value
        /// </summary>
        private void UnCheckChkAll()
        {
            // The select-all handler is detached before select-all is cleared. If it stayed
            // attached, its unchecked branch would clear all six group boxes and undo the user's
            // click. Select-all is never rechecked automatically, even when all six boxes end up
            // checked.
            try
            {
                chkSelectAll.CheckStateChanged -= chkSelectAll_CheckStateChanged;
                chkSelectAll.Checked = false;
            }
            catch (Exception)
            {
            }
            finally
            {
                chkSelectAll.CheckStateChanged += chkSelectAll_CheckStateChanged;
            }
        }
        #endregion

        /// <summary>
        /// Any change to basic details only clears select-all. Errors here are logged but not shown
        /// to the user.
        /// </summary>
        private void chkBasicDetails_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkBasicDetails_CheckStateChanged", "frmPartPasteOptions", "PartmasterUI");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Unchecking genealogy also unchecks custom properties, the reverse of the link in the
        /// custom-properties handler. Through these handlers, custom properties therefore never
        /// stays checked without genealogy.
        /// </summary>
        private void chkGenealogy_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (!chkGenealogy.Checked)
                {
                    chkCustomProperties.Checked = false;
                }
                UnCheckChkAll();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkGenealogy_CheckStateChanged", "frmPartPasteOptions", "PartmasterUI");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Like basic details, a change here only clears select-all.
        /// </summary>
        private void chkDoc_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkDoc_CheckStateChanged", "frmPartPasteOptions", "PartmasterUI");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Like basic details, a change here only clears select-all.
        /// </summary>
        private void chkShapeDetails_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkShapeDetails_CheckStateChanged", "frmPartPasteOptions", "PartmasterUI");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Like basic details, a change here only clears select-all.
        /// </summary>
        private void chkSourceDetails_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                UnCheckChkAll();
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "chkSourceDetails_CheckStateChanged", "frmPartPasteOptions", "PartmasterUI");
                }
                catch
                {
                }
            }
        }

    }
}
